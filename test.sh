#!/usr/bin/env bash
# Builds the program, runs it from src/bin/Debug as the start command does and checks the printed
# figures against each other; no absolute time is asserted.
set -u
fail() { echo "0 passed, 2 failed"; exit 1; }
cd "$(dirname "$0")/src" && dotnet build -nologo -v q || fail
out=$(cd bin/Debug && LC_ALL=C.UTF-8 mono ProofOfConcept.exe) || fail
echo "$out"
failed=0
awk -v cores="$(getconf _NPROCESSORS_ONLN)" '
  function near(a, b) { return (a - b) ^ 2 <= (1e-4 * b) ^ 2 }
  /^Serial Performance/ { s = $3; p = $8 }
  /^SpeedUp/ { u = $2 }
  /^Efficiency/ { e = $2; percent = $4 + 0 }
  END { exit !(s > 0 && p > 0 && near(u, s / p) && near(e, u / cores) && near(percent, e * 100)) }
' <<<"$out" || failed=1
# Four copies of each sample, resized on one core: each resize holds about 10 MB, so a peak over
# 128 MB means that the images or bitmaps are not released.
t=$(mktemp -d) && mkdir -p "$t/Images" "$t/a/b" && exe=$PWD/bin/Debug/ProofOfConcept.exe || fail
for k in 1 2 3 4; do for f in Images/*.jpg; do cp "$f" "$t/Images/$k-${f#Images/}"; done; done
(cd "$t/a/b" && taskset -c 0 /usr/bin/time -f %M -o "$t/peak" mono "$exe" >/dev/null) || fail
echo "Peak memory $(cat "$t/peak") kB"
[ "$(cat "$t/peak")" -lt 131072 ] || failed=$((failed + 1))
rm -rf "$t"
echo "$((2 - failed)) passed, $failed failed"; exit $((failed > 0))
