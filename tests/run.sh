#!/usr/bin/env bash
# Builds wc24encrypt, then runs the built program as a user would and checks what it does.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v q || exit 1
app="$PWD/bin/Debug/net10.0/wc24encrypt"
pass=0; fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }

out=$("$app"); rc=$?
check "no arguments: usage line, exit 1" '[ $rc = 1 ] && grep -q "^Usage: wc24encrypt " <<<"$out"'

tmp=$(mktemp -d); trap 'rm -rf "$tmp"' EXIT
cp wc24header.bin "$tmp" && cd "$tmp" || exit 1
head -c 1000 /dev/urandom > in.bin; head -c 16 /dev/urandom > key.bin
"$app" in.bin out.bin key.bin >/dev/null
hex() { od -An -tx1 -v "$@" | tr -d ' \n'; }
check "encrypts: the header, then ciphertext that decrypts to the input; no .tmp left" \
    'cmp -s -n 320 out.bin wc24header.bin && [ ! -e out.bin.tmp ] && tail -c +321 out.bin |
    openssl enc -d -aes-128-ofb -K "$(hex key.bin)" -iv "$(hex -j 48 -N 16 out.bin)" | cmp -s - in.bin'

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
