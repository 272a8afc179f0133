#!/usr/bin/env bash
# The back-office page through nginx: start.sh on a free port, then curl with a cookie jar.
cd "$(dirname "$0")/.."
LOG=src/App_Data/BackOffice.log
TMP=$(mktemp -d)
PORT=18080
while (: < /dev/tcp/127.0.0.1/$PORT) 2> /dev/null || (: < /dev/tcp/127.0.0.1/$((PORT + 1))) 2> /dev/null; do PORT=$((PORT + 2)); done
./start.sh $PORT > "$TMP/site.log" 2>&1 &
trap 'kill $! 2> /dev/null; wait; rm -rf "$TMP"' EXIT
B=http://127.0.0.1:$PORT/BackOfficeClient.aspx
for i in $(seq 120); do [ "$(curl -s -o /dev/null -w '%{http_code}' "$B")" = 200 ] && break; sleep 1; done
PASS=0; FAIL=0; ERR=; : > "$LOG"

signin() { PAGE=$(curl -s -L -c "$TMP/jar" -b "$TMP/jar" "${B%/*}/stubs/SignIn.aspx?$1"); }
open() { PAGE=$(curl -s -b "$TMP/jar" "$@"); }
field() { grep -o "<input[^>]*id=\"$1\"[^>]*>" <<< "$PAGE" | grep -o 'value="[^"]*"' | sed 's/^value="//; s/"$//'; }
# expect NAME=VALUE ...: each hidden field NAME renders VALUE
expect() { for f in "$@"; do [ "$(field "${f%%=*}")" = "${f#*=}" ] || ERR="$ERR ${f%%=*}='$(field "${f%%=*}")'"; done; }
has() { grep -q -- "$1" <<< "$PAGE" || ERR="$ERR page lacks '$1'"; }
# hides TEXT: neither the page nor its decoded view state holds TEXT
hides() { ! grep -q -- "$1" <<< "$PAGE$(field __VIEWSTATE | base64 -d 2> /dev/null | tr -d '\0')" || ERR="$ERR page shows '$1'"; }
logged() { grep -q -- "$1" "$LOG" || ERR="$ERR log lacks '$1'"; }
result() { if [ -z "$ERR" ]; then PASS=$((PASS + 1)); echo "ok: $1"; else FAIL=$((FAIL + 1)); echo "FAIL: $1:$ERR"; fi; ERR=; : > "$LOG"; }
LISTS='EQ">Equity</option> FO">Derivatives</option> CD">Currency</option> 2026-2027">2026-2027</option> 2025-2026">2025-2026</option>'
lists() { [ "$(grep -o '[^"]*">[^<]*</option>' <<< "$PAGE" | tr '\n' ' ')" = "$LISTS " ] || ERR="$ERR lists"; }

signin 'UserId=U1&GroupID=G1&Product=EQ&Key=K1&Link=2&x=1'
expect hidUserId=U1 hidGroupID=G1 hidProductType=EQ hidKey=K1 hidBackOffice=http://localhost/BackOffice2/ \
    hidParam1=Key=K1 hidParam2=Link=2 hidOdinDB= hidDietSession=DS-U1-G1-A \
    hidBckUrlConstant=Login.aspx hidAllowExtraParam=ON hidLdBackOfficeEncryption=Y hidLDBackOfficeDataInitial=LD \
    hidLDBackOfficeClientType=W hidLDBackOfficeDataServerIP=127.0.0.1
lists; has 'class="PopupHeader"'; has 'href="/CSS/NetNet.css"'; hides 'OdinProfile.db'
result 'opened by link: lists from the database, hidden fields from the query, settings and session, no connection string'

open "$B?UserId=U1&GroupID=G1&SessionId=S1&Link=3"
expect hidKey=S1 hidBackOffice=http://localhost/BackOffice3/
open "$B?UserId=U1&GroupID=G1"
expect hidKey= hidBackOffice=http://localhost/BackOffice/ hidParam1= hidParam2=
result 'by link: SessionId in place of Key; Link=3 the third address, no Link the first'

open "$B" -d UserId=U2 -d GroupID=G1 -d Product=FO -d Key=K2 -d Link=3 -d x=1
expect hidUserId=U2 hidGroupID=G1 hidProductType=FO hidKey=K2 hidBackOffice=http://localhost/BackOffice3/ \
    hidParam1=K2 hidParam2=3 hidDietSession=DS-U2-G1-A
lists; logged 'Page_Load | Request: UserId|GroupID|Product|Key|Link|x$'
result 'opened by form post: hidden fields from the posted values, posted names in the log'

open "$B" -d UserId=U1 -d GroupID=G1 -d SessionId=S2
expect hidKey=S2 hidBackOffice=http://localhost/BackOffice/ hidParam1= hidParam2=
result 'by form post: SessionId in place of Key; no Link the first address'

open "$B?UserId=U1&GroupID=G1"
STATE=$(grep -o 'id="__[A-Z]*" value="[^"]*"' <<< "$PAGE" | sed 's/id="\(__[A-Z]*\)" value="\(.*\)"/\1=\2/')
POST=(); for s in $STATE; do POST+=(--data-urlencode "$s"); done
open "$B?UserId=U1&GroupID=G1" "${POST[@]}" -d cmbProduct=CD -d cmbFY=2025-2026
has 'selected="selected" value="CD"'
open "$B?UserId=U1&GroupID=G1" "${POST[@]}" -d cmbProduct=CD -d cmbFY=2025-2026 -d btnReset=Reset
has 'selected="selected" value="EQ"'; has 'selected="selected" value="2026-2027"'
result 'Reset brings both lists back to their first item'

signin 'UserId=U9&GroupID=G1'
expect hidUserId=U9 hidDietSession=; lists; logged 'Load | No Diet session for user U9 in group G1'
result 'a user with no session gets the page, hidDietSession empty, the error in the log'

rm "$TMP/jar"; open "$B?UserId=U1&GroupID=G1"
expect hidUserId=U1 hidOdinDB= hidDietSession=; logged 'Page_Load | System.NullReferenceException'
result 'a visitor who has not signed in gets the page, the error in the log'

echo "$PASS passed, $FAIL failed"
[ "$FAIL" = 0 ] || { cat "$TMP/site.log"; exit 1; }
