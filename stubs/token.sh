#!/usr/bin/env bash
# Stand-in for the sign-in service, which is no part of this API: prints a bearer token for the
# user id USER_ID, signed HS256 with Jwt:Key from src/appsettings.json, valid for eight hours.
# Usage: stubs/token.sh USER_ID
set -e
[[ $(<"${BASH_SOURCE%/*}/../src/appsettings.json") =~ \"Key\":\ *\"([^\"]*)\" ]]
key=${BASH_REMATCH[1]}

base64url() {
  local encoded
  encoded=$(openssl base64 -A)
  encoded=${encoded//+/-}
  encoded=${encoded//\//_}
  printf '%s' "${encoded//=/}"
}

printf -v now '%(%s)T' -1
header=$(printf '{"alg":"HS256","typ":"JWT"}' | base64url)
payload=$(printf '{"id":"%s","iat":%d,"exp":%d}' "$1" "$now" $((now + 8 * 3600)) | base64url)
signature=$(printf '%s.%s' "$header" "$payload" | openssl dgst -sha256 -hmac "$key" -binary | base64url)
printf '%s.%s.%s\n' "$header" "$payload" "$signature"
