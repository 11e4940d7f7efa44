#!/usr/bin/python3
# Stand-in for the mail account's SMTP server (textBox54/textBox55) that Form1.SendMailServer
# sends to with System.Net.Mail.SmtpClient. It only configures the SMTP server of Debian's
# python3-aiosmtpd package; each received message is stored as one file in the Maildir --maildir
# (in DIR/new/), as with `/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:PORT -c
# aiosmtpd.handlers.Mailbox DIR`, but this one also advertises AUTH (LOGIN, PLAIN), which Mono's
# SmtpClient then uses with textBox53/textBox56. Without --user any login is accepted and mail
# without login too; with --user/--password only exactly that login is accepted and mail without
# it is refused (530), so a wrong password fails the send (535).
# With --tlscert/--tlskey it offers STARTTLS (checkBox16 = EnableSsl) and then allows AUTH only
# after STARTTLS, like a submission server. Mono's BoringSSL needs OpenSSL's security level 0
# here, must trust the certificate and checks it by host name, not IP, so use host "localhost":
#   openssl req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 3650 \
#       -subj /CN=localhost -addext subjectAltName=DNS:localhost
#   XDG_CONFIG_HOME=/tmp/monocfg cert-sync --user cert.pem   # and run mono with that XDG_CONFIG_HOME
# Usage: /usr/bin/python3 smtp_server.py --port 2525 --maildir DIR [--user U --password P]
#        [--tlscert cert.pem --tlskey key.pem]
import argparse, logging, ssl, threading, warnings
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

warnings.filterwarnings("ignore")
logging.basicConfig(level=logging.ERROR)  # keep aiosmtpd's session errors, drop its warnings
p = argparse.ArgumentParser()
p.add_argument("--port", type=int, default=2525)
p.add_argument("--maildir", required=True)
p.add_argument("--user")
p.add_argument("--password", default="")
p.add_argument("--tlscert")
p.add_argument("--tlskey")
a = p.parse_args()


def authenticate(server, session, envelope, mechanism, data):
    ok = a.user is None or (data.login == a.user.encode() and data.password == a.password.encode())
    print("AUTH %s %r %s" % (mechanism, data.login, "accepted" if ok else "refused"), flush=True)
    return AuthResult(success=ok, handled=False)  # handled=False: aiosmtpd sends 235/535


ctx = None
if a.tlscert:
    ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    ctx.load_cert_chain(a.tlscert, a.tlskey)
    ctx.set_ciphers("DEFAULT:@SECLEVEL=0")
c = Controller(Mailbox(a.maildir), hostname="127.0.0.1", port=a.port, tls_context=ctx,
               require_starttls=False, authenticator=authenticate,
               auth_required=bool(a.user), auth_require_tls=bool(a.tlscert))
c.start()
print("SMTP on 127.0.0.1:%d, messages in %s/new" % (a.port, a.maildir), flush=True)
try:
    threading.Event().wait()
finally:
    c.stop()
