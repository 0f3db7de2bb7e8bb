/*
 * Holds descriptive text for one product as eleven string properties, each a plain get/set over a
 * private field: title, version, several web links, sales and support strings, and an offer
 * message. No property validates, trims or formats its value, and none depends on another, so
 * callers may fill them in any order; unset ones remain null.
 */
using System.Windows.Forms;

namespace TorbeTo
{
    public class Product
    {
        private string _pd_title;

        public string pd_title
        {
            get { return _pd_title; }
            set { _pd_title = value; }
        }
        /// <summary>
        /// The version is kept as text, so nothing here parses it or orders versions numerically.
        /// </summary>
        private string _pd_version;

        public string pd_version
        {
            get { return _pd_version; }
            set { _pd_version = value; }
        }
        /// <summary>
        /// This and the other properties ending in url hold whatever string is assigned; none is
        /// checked to be a well-formed address.
        /// </summary>
        private string _pd_buyurl;

        public string pd_buyurl
        {
            get { return _pd_buyurl; }
            set { _pd_buyurl = value; }
        }
        private string _pd_sales;

        public string pd_sales
        {
            get { return _pd_sales; }
            set { _pd_sales = value; }
        }
        private string _pd_support;

        public string pd_support
        {
            get { return _pd_support; }
            set { _pd_support = value; }
        }
        private string _pd_helpurl;

        public string pd_helpurl
        {
            get { return _pd_helpurl; }
            set { _pd_helpurl = value; }
        }
        private string _pd_support_url;

        public string pd_support_url
        {
            get { return _pd_support_url; }
            set { _pd_support_url = value; }
        }
        private string _pd_about_url;

        public string pd_about_url
        {
            get { return _pd_about_url; }
            set { _pd_about_url = value; }
        }
        private string _pd_contact_url;

        public string pd_contact_url
        {
            get { return _pd_contact_url; }
            set { _pd_contact_url = value; }
        }
        private string _pd_demo_url;

        public string pd_demo_url
        {
            get { return _pd_demo_url; }
            set { _pd_demo_url = value; }
        }
        private string _offermessage;

        public string offermessage
        {
            get { return _offermessage; }
            set { _offermessage = value; }
        }
    }
}
