#!/bin/sh
# Stand-in for the PlayStation Mobile runtime's file mapping: on the device the game reads its
# package at /Application and writes its saves at /Documents. Here both roots are links to this
# repo's Application/ and (git-ignored) Documents/ folders. Run as root, before the game or tests.
set -e
repo=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$repo/Documents"
ln -sfn "$repo/Application" /Application
ln -sfn "$repo/Documents" /Documents
