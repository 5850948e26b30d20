#!/bin/sh
# STAND-IN for the operating system's shutdown: only records the request, beside itself.
echo "$(date '+%Y-%m-%d %H:%M:%S') system shutdown requested" >> "$(dirname "$0")/shutdown-requests.log"
