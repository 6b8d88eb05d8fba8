#!/usr/bin/env bash
# 构建并启动网站：Taobao 开放平台接口替身（stubs/TopApiServer）、fastcgi-mono-server4 与 nginx，均只监听 127.0.0.1。
#   ./site.sh start   构建、启动并打印网址，Ctrl-C 结束
#   ./site.sh test    构建、以干净的 IxdeDor/CacheFile 启动，运行全部测试，再结束所启动的进程
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
WEB=$ROOT/IxdeDor
RUN=$ROOT/.run
URL=http://127.0.0.1:8180

stop() {
    for name in nginx fastcgi api; do
        if [ -f "$RUN/$name.pid" ]; then
            kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
            rm -f "$RUN/$name.pid"
        fi
    done
}

start() {
    dotnet build -nologo -v q IxdeDor/IxdeDor.csproj
    dotnet build -nologo -v q stubs/TopApiServer/TopApiServer.csproj
    mkdir -p "$RUN"
    trap stop EXIT
    dotnet stubs/TopApiServer/bin/Debug/net10.0/TopApiServer.dll --urls http://127.0.0.1:5180 > "$RUN/api.log" 2>&1 &
    echo $! > "$RUN/api.pid"
    fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:9180 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    sed "s|@RUN@|$RUN|g; s|@WEB@|$WEB|g" deploy/nginx.conf > "$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf" &
    echo $! > "$RUN/nginx.pid"
    # 首页答复即就绪（首次请求时 Mono 编译页面，接口替身也随之预热）
    for i in $(seq 1 120); do
        if curl -s -o /dev/null -w "%{http_code}" "$URL/" | grep -q 200; then
            echo "IxdeDor: $URL/"
            return 0
        fi
        sleep 1
    done
    echo "site did not start; see $RUN" >&2
    exit 1
}

case "${1:-}" in
    start)
        start
        wait
        ;;
    test)
        rm -rf "$WEB/CacheFile"
        start
        SITE_URL=$URL SITE_ROOT=$WEB dotnet test tests/IxdeDor.Tests/IxdeDor.Tests.csproj
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
