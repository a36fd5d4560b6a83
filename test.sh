#!/usr/bin/env bash
# Builds the program, runs it from src/bin/Debug as the start command does and checks the printed
# figures against each other; no absolute time is asserted.
set -u
fail() { echo "0 passed, 1 failed"; exit 1; }
cd "$(dirname "$0")/src" && dotnet build -nologo -v q || fail
out=$(cd bin/Debug && LC_ALL=C.UTF-8 mono ProofOfConcept.exe) || fail
echo "$out"
awk -v cores="$(getconf _NPROCESSORS_ONLN)" '
  function near(a, b) { return (a - b) ^ 2 <= (1e-4 * b) ^ 2 }
  /^Serial Performance/ { s = $3; p = $8 }
  /^SpeedUp/ { u = $2 }
  /^Efficiency/ { e = $2; percent = $4 + 0 }
  END { exit !(s > 0 && p > 0 && near(u, s / p) && near(e, u / cores) && near(percent, e * 100)) }
' <<<"$out" || fail
echo "1 passed, 0 failed"
