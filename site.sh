#!/usr/bin/env bash
# The site's commands:
#   bash site.sh start   build if needed, create the database if missing, serve the site on
#                        127.0.0.1:$SITE_PORT (default 8080) with fastcgi-mono-server4 behind nginx
#   bash site.sh stop    stop both
#   bash site.sh test    build and run all tests
#   bash site.sh db FILE create a database FILE from App_Data/schema.sql when it is missing
# SITE_ROOT (default PelleTro.ERP.Web/src) and SITE_RUN (default .run) let the tests serve a copy.
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
WEB="$ROOT/PelleTro.ERP.Web/src"
export MONO_IOMAP=all

# Creates the database FILE from App_Data/schema.sql when it is missing.
ensure_db() {
  local file="$1"
  if [ ! -f "$file" ]; then
    mkdir -p "$(dirname "$file")"
    sqlite3 "$file" < "$WEB/App_Data/schema.sql"
    sqlite3 "$file" 'PRAGMA journal_mode=WAL;' > /dev/null
  fi
}

PORT="${SITE_PORT:-8080}"
SITE_ROOT="${SITE_ROOT:-$WEB}"
RUN="${SITE_RUN:-$ROOT/.run}"

stop_site() {
  for name in nginx fastcgi; do
    if [ -f "$RUN/$name.pid" ]; then
      kill "$(cat "$RUN/$name.pid")" 2> /dev/null || true
      rm -f "$RUN/$name.pid"
    fi
  done
}

start_site() {
  stop_site
  if [ "$SITE_ROOT" = "$WEB" ]; then
    dotnet build "$ROOT/PelleTro.sln" -nologo -v q
  fi
  ensure_db "$SITE_ROOT/App_Data/PelleTro.db"
  if [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/" || true)" != 000 ]; then
    echo "port $PORT is already in use" >&2
    return 1
  fi
  mkdir -p "$RUN/tmp"
  rm -f "$RUN/fastcgi.sock"
  cat > "$RUN/nginx.conf" <<CONF
daemon off;
user $(id -un) $(id -gn);
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  include /etc/nginx/mime.types;
  charset utf-8;
  client_max_body_size 20m;
  client_body_temp_path $RUN/tmp;
  fastcgi_temp_path $RUN/tmp;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE_ROOT;
    index Index.aspx;
    location ~* ^/(App_Data|bin)/ {
      return 404;
    }
    location ~ \.(htm|html|css|js|gif|jpg|jpeg|png|bmp|swf|xml|txt)\$ {
      try_files \$uri @mono;
    }
    location / {
      try_files /nonexistent @mono;
    }
    location @mono {
      fastcgi_pass unix:$RUN/fastcgi.sock;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
  setsid fastcgi-mono-server4 /applications=/:"$SITE_ROOT" /socket=unix:"$RUN/fastcgi.sock" \
    > "$RUN/fastcgi.log" 2>&1 < /dev/null &
  echo $! > "$RUN/fastcgi.pid"
  setsid nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 < /dev/null &
  for _ in $(seq 1 120); do
    code="$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/" || true)"
    if [ "$code" != 000 ] && [ "$code" != 502 ]; then
      echo "The site is at http://127.0.0.1:$PORT/Index.aspx (back office: /admin/Login.aspx); stop it with: bash site.sh stop"
      return 0
    fi
    sleep 1
  done
  echo "the site did not answer; see $RUN/fastcgi.log and $RUN/nginx.log" >&2
  return 1
}

case "${1:-}" in
  start)
    start_site ;;
  stop)
    stop_site ;;
  db)
    ensure_db "$2" ;;
  test)
    cd "$ROOT"
    dotnet build PelleTro.sln
    dotnet test PelleTro.sln --no-build ;;
  *)
    echo "usage: bash site.sh start | stop | test | db FILE" >&2; exit 2 ;;
esac
