#!/usr/bin/env bash
# Builds everything and runs all tests, with their own %APPDATA% / %LOCALAPPDATA% and mail store.
set -e
cd "$(dirname "$0")/.."
work=$(mktemp -d) && chmod 755 "$work"
export APPDATA=$work/Roaming LOCALAPPDATA=$work/Local IMAP_DIR=$work/imap
. scripts/env.sh
trap 'dovecot -c "$IMAP_DIR/dovecot.conf" stop 2>/dev/null' EXIT
dotnet build NSFConverter.slnx
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/NSFConverter.Tests/bin/Debug/net48/NSFConverter.Tests.dll -parallel none
