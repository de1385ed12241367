# Stand-in for the game's time server: GET /getTime.php answers the current Unix time in whole
# seconds as plain text. Binds 127.0.0.1 only; port from TIME_SERVER_PORT (default 8089).
import os
import time
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split("?")[0] != "/getTime.php":
            self.send_error(404)
            return
        body = str(int(time.time())).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(os.environ.get("TIME_SERVER_PORT", "8089"))), Handler).serve_forever()
