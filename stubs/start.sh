#!/usr/bin/env bash
# Starts the program here with the stand-ins it needs (see the README): the test certificate,
# webproxy.py for the blog and the update server, smtp.py for the mail server, and explorer.exe.
# The stand-ins stay up while any instance of the program runs, so an update can restart it.
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
run="$root/stubs/run"
exe="$root/src/bin/Debug/AssinadorDigital.exe"
web_port=${WEB_PORT:-8765}
smtp_port=${SMTP_PORT:-8025}
mkdir -p "$run"
[ -f "$exe" ] || xbuild /nologo /verbosity:quiet "$root/src/AssinadorDigital.csproj"
"$root/stubs/certificado.sh"

/usr/bin/python3 "$root/stubs/webproxy.py" "$root/stubs/web" "$web_port" 2>>"$run/webproxy.log" &
web_pid=$!
/usr/bin/python3 "$root/stubs/smtp.py" "$smtp_port" "$run" atendimento@mail.example SMTP_PASSWORD_PLACEHOLDER \
    2>>"$run/smtp.log" &
smtp_pid=$!
trap 'kill $web_pid $smtp_pid 2>/dev/null' EXIT
sleep 1

# Points the mail settings at the stand-in.
sed -i -e "s|key=\"SmtpHost\" value=\"[^\"]*\"|key=\"SmtpHost\" value=\"localhost\"|" \
       -e "s|key=\"SmtpPorta\" value=\"[^\"]*\"|key=\"SmtpPorta\" value=\"$smtp_port\"|" "$exe.config"

unset no_proxy NO_PROXY
export http_proxy="http://127.0.0.1:$web_port" MONO_IOMAP=all PATH="$root/stubs/bin:$PATH"
cd "$(dirname "$exe")"
mono "$exe" "$@" || true
while pgrep -f -- "$exe" >/dev/null; do sleep 1; done
