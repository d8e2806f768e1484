#!/usr/bin/env bash
# Builds the packer and runs it as a user would, on files made in a temporary folder.
t=$(mktemp -d) && trap 'rm -rf "$t"' EXIT && cd "$(dirname "$0")/.." && dotnet build -v q -o "$t/b" src/MCU_CD/CD || exit 1
cd "$t" && pass=0 fail=0
check() { if eval "$2"; then ((pass++)); else echo "FAIL: $1"; ((fail++)); fi; }
head -c 258 /dev/zero | tr '\0' '\377' >in.bin
printf '\2\1\0\0\376\0\1\0' | cat - in.bin >want
b/CD in.bin out.img
check "two paths" 'cmp -s out.img want'
printf 'AB' >mcu.bin
b/CD
check "defaults" 'cmp -s mcu_v_.img <(printf "\2\0\0\0\203\0\0\0AB")'
msg=$(b/CD none.bin x.img)
check "missing input" '[[ $msg == "不存在文件none.bin" && ! -e x.img ]]'
echo "$pass passed, $fail failed"; ((fail == 0))
