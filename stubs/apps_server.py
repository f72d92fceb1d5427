# Stand-in for the More Games list server: serves stubs/apps/ on 127.0.0.1 at the port given, also as
# a proxy (the request line then carries the whole URL).
import functools, http.server, os, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

    def log_message(self, *args):
        pass


root = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'apps')
http.server.HTTPServer(('127.0.0.1', int(sys.argv[1])), functools.partial(Handler, directory=root)).serve_forever()
