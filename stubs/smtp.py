#!/usr/bin/python3
"""Stand-in for the mail server that bug reports go through (Debian's python3-aiosmtpd).

STARTTLS with a certificate for localhost that it makes in the given folder and has Mono trust
(its subject names the port, so that stand-ins on other ports keep their own trusted file),
AUTH accepting only the one login given, and each message received kept as a .eml file in the
folder's mail/.   Usage: smtp.py <port> <folder> <login> <password>
"""
import os
import shutil
import ssl
import subprocess
import sys
import time
import uuid

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

port, state, login, password = sys.argv[1:5]
cert, key, folder = (os.path.join(state, name) for name in ('smtp.pem', 'smtp.key', 'mail'))
os.makedirs(folder, exist_ok=True)
if not os.path.exists(cert):
    subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '3650',
                    '-subj', '/CN=localhost/OU=smtp.py ' + port, '-addext', 'subjectAltName=DNS:localhost',
                    '-keyout', key, '-out', cert], check=True, stderr=subprocess.DEVNULL)
# Mono's TLS trusts the roots in this folder, each named by its OpenSSL subject hash.
trust = os.path.expanduser('~/.config/.mono/new-certs/Trust')
os.makedirs(trust, exist_ok=True)
name = subprocess.run(['openssl', 'x509', '-hash', '-noout', '-in', cert], check=True,
                      capture_output=True, text=True).stdout.strip()
shutil.copy(cert, os.path.join(trust, name + '.0'))


class Pasta:
    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(folder, '%d-%s.eml' % (time.time(), uuid.uuid4().hex[:8]))
        with open(name, 'wb') as f:
            f.write(envelope.original_content)
        return '250 Message accepted'


def autenticar(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login.decode() == login \
        and auth_data.password.decode() == password
    return AuthResult(success=ok)


context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(cert, key)
# Mono's TLS client needs a lower security level than OpenSSL's default.
context.set_ciphers('DEFAULT:@SECLEVEL=0')
controller = Controller(Pasta(), hostname='127.0.0.1', port=int(port), server_hostname='localhost',
                        tls_context=context, require_starttls=True, authenticator=autenticar)
controller.start()
try:
    while True:
        time.sleep(3600)
finally:
    controller.stop()
