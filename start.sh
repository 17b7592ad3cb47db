#!/bin/bash
# Serves SITE (default src) on http://127.0.0.1:PORT/ (default 8080): nginx in front of Mono's FastCGI server on PORT+1.
PORT=${1:-8080}
SITE=$(cd "${2:-$(dirname "$0")/src}" && pwd)
DIR=$(mktemp -d)
cat > "$DIR/nginx.conf" <<CONF
daemon off;
pid $DIR/nginx.pid;
error_log stderr;
events {}
http {
    server {
        listen 127.0.0.1:$PORT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME $SITE\$fastcgi_script_name;
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1)) &
trap 'kill $! 2>/dev/null; rm -rf "$DIR"' EXIT
nginx -c "$DIR/nginx.conf"
