#!/usr/bin/python3
"""Stand-in for the mail server that bug reports go through (Debian's python3-aiosmtpd).

STARTTLS with the given certificate, AUTH accepting only the one login given, and each message
received kept as a .eml file in the given folder.
Usage: smtp.py <port> <cert.pem> <key.pem> <mail folder> <login> <password>
"""
import os
import ssl
import sys
import time
import uuid

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult, LoginPassword

port, cert, key, folder, login, password = sys.argv[1:7]
os.makedirs(folder, exist_ok=True)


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
