# Sourced by start.sh and test.sh: installs what is missing, sets the Windows folders the program
# reads, starts Xvfb when there is no display, and starts the IMAP server (imap-server.sh).
need=""
for p in mono-complete libgdiplus xvfb dovecot-imapd; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need; fi
export MONO_IOMAP=all
export APPDATA=${APPDATA:-$HOME/.nsfconverter/Roaming} LOCALAPPDATA=${LOCALAPPDATA:-$HOME/.nsfconverter/Local}
mkdir -p "$APPDATA" "$LOCALAPPDATA"
if [ -z "$DISPLAY" ]; then
  Xvfb :91 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  export DISPLAY=:91
  sleep 1
fi
"$(dirname "${BASH_SOURCE[0]}")/imap-server.sh"
