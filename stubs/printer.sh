#!/usr/bin/env bash
# Stand-in for the label printer: starts CUPS and adds the queue "Etykiety", whose output
# lands as PDF files in ~/PDF (printer-driver-cups-pdf).
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p Etykiety -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null
