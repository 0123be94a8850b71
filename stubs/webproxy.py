#!/usr/bin/env python3
"""Stand-in for the blog and the update server, which this machine can't reach.

An HTTP proxy on loopback (the program gets http_proxy pointing here): a request for
http://<host>/<path>?<query> is answered with the file <root>/<host>/<path>, the query string
ignored, or 404.   Usage: webproxy.py <root folder> <port>
"""
import mimetypes
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

ROOT = os.path.realpath(sys.argv[1])


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = url.hostname or self.headers.get('Host', '').split(':')[0]
        path = os.path.realpath(os.path.join(ROOT, host, unquote(url.path).lstrip('/')))
        if not path.startswith(ROOT + os.sep) or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, 'rb') as f:
            body = f.read()
        self.send_response(200)
        self.send_header('Content-Type', mimetypes.guess_type(path)[0] or 'application/xml')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[2])), Handler).serve_forever()
