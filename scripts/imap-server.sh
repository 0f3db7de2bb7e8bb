#!/usr/bin/env bash
# Starts Debian's dovecot as the Gmail / IMAP host on 127.0.0.1:${IMAP_PORT:-1143}, plain text
# (ssl = no), with the sample account demo@example.com / demo123 and its maildir under $IMAP_DIR.
set -e
IMAP_DIR=${IMAP_DIR:-${TMPDIR:-/tmp}/nsfconverter-imap}
IMAP_PORT=${IMAP_PORT:-1143}
mkdir -p "$IMAP_DIR/run" "$IMAP_DIR/mail"
chown nobody:nogroup "$IMAP_DIR/mail"
echo "demo@example.com:{PLAIN}demo123:65534:65534::$IMAP_DIR/mail/%n" > "$IMAP_DIR/users"
cat > "$IMAP_DIR/dovecot.conf" <<CONF
base_dir = $IMAP_DIR/run
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
log_path = $IMAP_DIR/dovecot.log
mail_location = maildir:~/Maildir:LAYOUT=fs
namespace inbox {
  inbox = yes
  separator = /
}
first_valid_uid = 1
passdb {
  driver = passwd-file
  args = $IMAP_DIR/users
}
userdb {
  driver = passwd-file
  args = $IMAP_DIR/users
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = $IMAP_PORT
  }
  inet_listener imaps {
    port = 0
  }
}
CONF
dovecot -c "$IMAP_DIR/dovecot.conf" stop 2>/dev/null && sleep 1 || true
dovecot -c "$IMAP_DIR/dovecot.conf"
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$IMAP_PORT) 2>/dev/null && exit 0; sleep 0.1; done
echo "IMAP server did not start; see $IMAP_DIR/dovecot.log" >&2; exit 1
