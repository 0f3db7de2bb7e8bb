using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace ixrenix_comman_api
{
    /// <summary>
    /// Modern (OAuth) sign-in state for Office 365, shared by the login and the migration window.
    /// Tokens come from Microsoft.Identity.Client; a refresh renews the Credentials of exservices.
    /// </summary>
    public class AccessParameters
    {
        public string ClientId { get; set; }
        public string TenantId { get; set; }
        public string Tenant_type { get; set; } = "common";
        public string _login_type { get; set; }
        public bool _delete_action { get; set; }
        public string currentmailbox { get; set; }
        public ExchangeService exservices { get; set; }
        public AuthenticationResult authResult { get; set; }
        public DateTimeOffset session_expire_time { get; set; }
        public string[] scopes { get; set; } = { "https://outlook.office365.com/EWS.AccessAsUser.All" };

        private IPublicClientApplication app;
        private string appKey;

        // One client application per client id and tenant, so its token cache serves the silent refresh.
        private IPublicClientApplication App()
        {
            string tenant = !string.IsNullOrEmpty(TenantId) ? TenantId : Tenant_type ?? "common";
            if (app == null || appKey != ClientId + "|" + tenant)
            {
                app = PublicClientApplicationBuilder.Create(ClientId).WithAuthority(AzureCloudInstance.AzurePublic, tenant).WithDefaultRedirectUri().Build();
                appKey = ClientId + "|" + tenant;
            }
            return app;
        }

        private AuthenticationResult Keep(AuthenticationResult r)
        {
            authResult = r;
            session_expire_time = r.ExpiresOn;
            currentmailbox = r.Account?.Username;
            if (exservices != null) exservices.Credentials = new OAuthCredentials(r.AccessToken);
            return r;
        }

        /// <summary>Interactive sign-in for p's client and tenant.</summary>
        public async Task<AuthenticationResult> GetAccessToken(AccessParameters p)
        {
            return p.Keep(await p.App().AcquireTokenInteractive(p.scopes).ExecuteAsync().ConfigureAwait(false));
        }

        /// <summary>Silent renewal for the signed-in account; falls back to interactive sign-in.</summary>
        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult result, AccessParameters p)
        {
            IPublicClientApplication a = p.App();
            IAccount account = result?.Account ?? p.authResult?.Account ?? (await a.GetAccountsAsync().ConfigureAwait(false)).FirstOrDefault();
            try
            {
                return p.Keep(await a.AcquireTokenSilent(p.scopes, account).ExecuteAsync().ConfigureAwait(false));
            }
            catch (MsalUiRequiredException)
            {
                return await GetAccessToken(p).ConfigureAwait(false);
            }
        }
    }
}
