#!/bin/sh
# Stand-in for SQL Server / System.Data.SqlClient (the data itself goes to SQLite, see *.cs here):
# this does what SQL Server 2005 Express setup leaves in the registry for the program. Form1_Load
# opens HKLM\Software\Microsoft\Microsoft SQL Server (and gives up if it is missing), then its
# SQLEXPRESS subkey; if that is found the program connects to ".\SQLEXPRESS", otherwise to ".".
# No values are read; InstalledInstances is written as setup writes it.
#
# Mono keeps HKEY_LOCAL_MACHINE in $MONO_REGISTRY_PATH/LocalMachine, else in
# /etc/mono/registry/LocalMachine: one folder per key, named in lower case (Mono lower-cases key
# names; these have no "I", so the Turkish culture lower-cases them the same way), values in
# values.xml. Run as root (or with MONO_REGISTRY_PATH set). Running it again changes nothing.
set -e
store="${MONO_REGISTRY_PATH:-/etc/mono/registry}"
key="$store/LocalMachine/software/microsoft/microsoft sql server"
if ! mkdir -p "$key/sqlexpress" 2>/dev/null; then
    echo "register.sh: cannot write $store (run as root, or set MONO_REGISTRY_PATH)" >&2
    exit 1
fi
if [ ! -f "$key/values.xml" ]; then
    cat > "$key/values.xml" <<'XML'
<values>
<value name="InstalledInstances"
type="string-array">
<string>SQLEXPRESS</string>
</value>
</values>
XML
fi
echo "registered HKLM\\Software\\Microsoft\\Microsoft SQL Server\\SQLEXPRESS in $store"
