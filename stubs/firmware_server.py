#!/usr/bin/env python3
"""Stand-in for the headset maker's firmware server, which cannot be reached from here.

Serves a folder on 127.0.0.1: /panda_firmware redirects to the newest DORRENIA_Panda_v*.bin at the
top of the folder, and every other path serves the file under it.
Usage: firmware_server.py PORT [FOLDER]   (FOLDER defaults to stubs/firmware)
"""
import functools
import glob
import os
import re
import sys
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class FirmwareHandler(SimpleHTTPRequestHandler):
    def do_GET(self):
        if self.path.split("?")[0] != "/panda_firmware":
            return super().do_GET()
        versions = {}
        for path in glob.glob(os.path.join(self.directory, "DORRENIA_Panda_v*.bin")):
            name = os.path.basename(path)
            versions[tuple(int(n) for n in re.findall(r"\d+", name))] = name
        if not versions:
            return self.send_error(404, "no firmware")
        self.send_response(302)
        self.send_header("Location", "/" + versions[max(versions)])
        self.send_header("Content-Length", "0")
        self.end_headers()


if __name__ == "__main__":
    port = int(sys.argv[1])
    folder = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "firmware")
    handler = functools.partial(FirmwareHandler, directory=folder)
    ThreadingHTTPServer(("127.0.0.1", port), handler).serve_forever()
