#!/usr/bin/env bash
# Stand-in for FamilyHotel, the hotel software, which is not on this machine.
# Usage: FamilyHotel.sh FOLDER RACK. Waits for FOLDER/Rack.ask, answers with the file RACK as Rack.txt, removes Rack.ask, exits.
until [ -e "$1/Rack.ask" ]; do sleep 0.1; done
cp "$2" "$1/Rack.txt"
rm -f "$1/Rack.ask"
