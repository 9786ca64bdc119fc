#!/usr/bin/env bash
# Starts or stops the web host of the example site: nginx on 127.0.0.1:$WEB_PORT (default 8480) in front of
# fastcgi-mono-server4 on 127.0.0.1:$WEB_PORT+1000. The site and the built assemblies are copied to $OUT/site,
# nginx's config, pids and logs go to $OUT/site-run. Usage: bash site/host.sh start|stop
set -u
here=$(cd "$(dirname "$0")" && pwd)
. "$here/../env.sh"
port=${WEB_PORT:-8480}; fport=$((port + 1000))
site="$OUT/site"; run="$OUT/site-run"
stop() {   # returns once every thread of both has exited (an exited process may stay a zombie until reaped)
  for f in "$run/nginx.pid" "$run/mono.pid"; do
    [ -f "$f" ] && pid=$(cat "$f") && kill "$pid" 2>/dev/null &&
      while sed 's/.*) //' /proc/$pid/task/*/stat 2>/dev/null | grep -qv '^Z'; do sleep 0.1; done
  done
  rm -f "$run/nginx.pid" "$run/mono.pid"
}
case "${1:-}" in
start)
  stop
  rm -rf "$site"; mkdir -p "$run" "$site/bin"
  cp -r "$here/." "$site/" && rm "$site/host.sh" "$site/nginx.conf"
  sed -i "s|@ROOT@|$(dirname "$here")|g" "$site"/App_Data/*.xml
  for a in OmniAccess WebServer OmniSearch.Configuration OmniSearch.WebControls OmniAccess.DL OmniAccess.EA Web.UI; do cp "$OUT/Welnetix.$a.dll" "$site/bin/"; done
  sed -e "s|@RUN@|$run|g" -e "s|@SITE@|$site|g" -e "s|@PORT@|$port|g" -e "s|@FCGIPORT@|$fport|g" \
    "$here/nginx.conf" > "$run/nginx.conf"
  cd "$here/.."   # relative datasource files (examples/webui/sales.dsn) are read from the project folder
  fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fport > "$run/mono.log" 2>&1 &
  echo $! > "$run/mono.pid"
  nginx -p "$run" -c "$run/nginx.conf" || { stop; exit 1; }
  for i in $(seq 100); do
    (exec 3<>/dev/tcp/127.0.0.1/$fport) 2>/dev/null && { echo "http://127.0.0.1:$port/"; exit 0; }
    sleep 0.2
  done
  echo "fastcgi-mono-server4 did not start, see $run/mono.log" >&2; stop; exit 1 ;;
stop) stop ;;
*) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
