#!/usr/bin/env bash
# The start: builds the client, fills and starts the CDN stand-in (nginx from Debian on 127.0.0.1,
# in place of the game's CDN), lays the code bundle in the packed app's StreamingAssets, then runs
# the Unity player stand-in (stubs/Player) with http_proxy pointed at the CDN, so that every address
# the client asks for is served here.
#   bash stubs/cdn/start.sh [--apk V] [--assets "V1 V2 ..."] [--port N] [--rate R] [--size KB] [--no-cdn] [player options]
# --apk: the install package version the CDN offers (default: the packed one).
# --assets: the asset versions it offers; the server's version file names the last. For each of
#   them it offers a patch from the packed version, from each earlier offered version and from itself.
# --rate: nginx limit_rate for the patch (for example 50k); --size: the filler data in each patch.
# --no-cdn: the CDN is stopped. Other options go to the player (--data, --platform, --network, --seconds).
set -euo pipefail
cd "$(dirname "$0")/../.."
packed=src/Assets/StreamingAssets/Version.assetbundle
apk=$(sed -n 's/^apk://p' "$packed")
assets=1.0.1 port=8089 rate=0 size=256 cdn=1 player=()
while [ $# -gt 0 ]; do
  case "$1" in
    --apk) apk=$2; shift 2 ;;
    --assets) assets=$2; shift 2 ;;
    --port) port=$2; shift 2 ;;
    --rate) rate=$2; shift 2 ;;
    --size) size=$2; shift 2 ;;
    --no-cdn) cdn=0; shift ;;
    *) player+=("$1"); shift ;;
  esac
done

out=$(dotnet build stubs/Player -nologo -v q 2>&1) || { echo "$out" >&2; exit 1; }
run=$PWD/.run/cdn
rm -rf "$run" && mkdir -p "$run/www/Android" "$run/logs"
{ head -c 24 /dev/zero; cat stubs/MainCode/bin/Debug/net48/Assembly-CSharp.dll; head -c 8 /dev/zero; } > "$run/code.assetbundle"
# The packed app's own code bundle, which a new install loads when its update server is down.
mkdir -p src/Assets/StreamingAssets/Code && cp "$run/code.assetbundle" src/Assets/StreamingAssets/Code/Assembly-CSharp.assetbundle
printf 'apk:%s\nassets:%s\n' "$apk" "${assets##* }" > "$run/www/Android/Version.assetbundle"
cp "$run/www/Android/Version.assetbundle" "$run/www/Android/VersionTest.assetbundle"
from_versions="$(sed -n 's/^assets://p' "$packed") $assets"
for to in $assets; do
  mkdir -p "$run/www/Android/${to//./_}"
  for from in $from_versions; do
    if [ "$(printf '%s\n' "$from" "$to" | sort -V | tail -1)" = "$to" ]; then  # from itself too: the Windows player asks for it when up to date
      # The same bytes at every start, so that a stopped download can go on from its partial file.
      python3 - "$run/code.assetbundle" "$size" "$run/www/Android/${to//./_}/v${from//./}_v${to//./}.zip" <<'PY'
import random, sys, zipfile
code, size, out = sys.argv[1], int(sys.argv[2]), sys.argv[3]
random.seed(size)
with zipfile.ZipFile(out, "w") as patch:
    patch.writestr(zipfile.ZipInfo("Code/Assembly-CSharp.assetbundle"), open(code, "rb").read())
    patch.writestr(zipfile.ZipInfo("Data/patch.bin"), random.randbytes(size * 1024))
PY
    fi
  done
done
# The same files at every address ClientUpdate asks for: serverURL on each platform (the CDN, the 4399
# test address, the iPhone, Windows and editor servers), then root (IOS on the iPhone, else Android).
for dir in res/test/Android res/IOS/IOS download/mobile/Windows/Android download/mobile/Android/Android download/mobile/Ios/Android; do
  mkdir -p "$(dirname "$run/www/$dir")" && ln -s "$run/www/Android" "$run/www/$dir"
done

if [ "$cdn" = 1 ]; then
  cat > "$run/nginx.conf" <<CONF
$([ "$(id -u)" = 0 ] && echo 'user root;')
worker_processes 1;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events { worker_connections 64; }
http {
  access_log $run/logs/access.log;
  default_type application/octet-stream;
  server {
    listen 127.0.0.1:$port default_server;
    root $run/www;
    limit_rate $rate;
  }
}
CONF
  nginx -c "$run/nginx.conf" -p "$run"
  trap 'kill "$(cat "$run/nginx.pid")" 2>/dev/null || true' EXIT
  echo "CDN stand-in on 127.0.0.1:$port: apk $apk, assets $assets"
else
  echo "CDN stand-in stopped"
fi
http_proxy=http://127.0.0.1:$port mono stubs/Player/bin/Debug/net48/Player.exe "${player[@]}"
