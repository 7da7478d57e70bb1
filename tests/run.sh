#!/usr/bin/env bash
# Builds Rack, then runs it under Mono against scratch folders: one test a job.
cd "$(dirname "$0")/.." || exit 1
dotnet build src/Rack -nologo -v q || exit 1
exe=$PWD/src/Rack/bin/Debug/net48/Rack.exe
work=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$work"' EXIT
pass=0 fail=0
check() { if "${@:2}"; then pass=$((pass + 1)); echo "ok: $1"; else fail=$((fail + 1)); echo "FAILED: $1"; fi; }
# a working folder for Rack whose path file names folder $2
start_folder() { mkdir -p "$work/$1"; printf %s "$2" > "$work/$1/.\\Path_FamilyHotel.txt"; }
run_rack() { (cd "$work/$1" && timeout 60 mono "$exe"); }
# true when Rack, started in folder $1, shows a window titled "Erreur"
shows_error() {
    (cd "$work/$1" && exec mono "$exe") & local pid=$! found=1
    for _ in $(seq 60); do
        xwininfo -root -tree | grep -q '"Erreur"' && { found=0; break; }
        sleep 0.5
    done
    kill $pid; wait $pid 2>/dev/null
    return $found
}
# true when Rack.ask is gone and file $1 equals Rack.bak
asked_and_kept() { [ ! -e "$work/hotel/Rack.ask" ] && cmp -s "$1" "$work/hotel/Rack.bak"; }

mkdir -p "$work/hotel" "$work/none"
start_folder rack "$work/hotel"
echo "room 12: free" > "$work/hotel/Rack.bak"
run_rack rack
check "job 2: no answer restores Rack.txt from Rack.bak" asked_and_kept "$work/hotel/Rack.txt"

# the second path file ends in a line break, as editors save it
start_folder saved "$work/hotel"$'\n'
for folder in rack saved; do
    echo "$folder" > "$work/$folder.rack"
    stubs/FamilyHotel.sh "$work/hotel" "$work/$folder.rack" &
    run_rack $folder
    check "job 1: FamilyHotel's rack is kept in Rack.bak, path file of $folder" asked_and_kept "$work/$folder.rack"
done

check "job 3: missing path file shows Erreur" shows_error none
start_folder lost "$work/missing"
check "job 3: missing folder shows Erreur" shows_error lost

echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
