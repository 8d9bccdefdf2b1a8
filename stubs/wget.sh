#!/bin/sh
# Stand-in for Misc/wget/wget.exe, the Windows build of GNU wget that WGet starts for the fallback
# downloads. The build copies it there; it hands every argument on to Debian's GNU wget, in English,
# since WGet reads wget's messages ("Connecting", "Length:", "NN%", "saved [").
LC_ALL=C exec wget "$@"
