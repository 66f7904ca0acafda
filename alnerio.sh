#!/usr/bin/env bash
# AlneRio's commands: ./alnerio.sh test | start | stop
#   test   builds and runs the tests against PostgreSQL on this machine
#   start  builds and serves the site on http://127.0.0.1:8080/ (mono-fastcgi-server4 behind nginx)
#   stop   stops what start started
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=/tmp/alnerio

# PostgreSQL runs, with the role the connection strings name; the app creates its databases.
database() {
  pg_ctlcluster 15 main start 2>/dev/null || true
  until runuser -u postgres -- pg_isready -q -h 127.0.0.1; do sleep 1; done
  runuser -u postgres -- psql -q -c "DO \$\$ BEGIN CREATE ROLE alnerio LOGIN CREATEDB PASSWORD 'alnerio'; EXCEPTION WHEN duplicate_object THEN NULL; END \$\$;"
}

stop() {
  [ -f $RUN/nginx.pid ] && kill "$(cat $RUN/nginx.pid)" 2>/dev/null || true
  [ -f $RUN/fastcgi.pid ] && kill "$(cat $RUN/fastcgi.pid)" 2>/dev/null || true
  rm -f $RUN/*.pid
}

case "${1:-}" in
  test)
    database
    dotnet test tests/AlneRio.Tests
    ;;
  start)
    database
    dotnet build src -v q -nologo
    stop
    mkdir -p $RUN
    cat > $RUN/nginx.conf <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  client_body_temp_path $RUN; fastcgi_temp_path $RUN; proxy_temp_path $RUN;
  uwsgi_temp_path $RUN; scgi_temp_path $RUN; access_log off;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:$ROOT/src/ /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 &
    echo $! > $RUN/fastcgi.pid
    nginx -c $RUN/nginx.conf
    echo "AlneRio: http://127.0.0.1:8080/Masters/DocumentStatus (stop: ./alnerio.sh stop)"
    ;;
  stop)
    stop
    ;;
  *)
    echo "usage: $0 test|start|stop" >&2
    exit 2
    ;;
esac
