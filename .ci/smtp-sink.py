#!/usr/bin/python3
"""Mail server for the tests (plug-in 033 SMTPMailer): python3-aiosmtpd on 127.0.0.1:<port>, keeping every message.

usage: smtp-sink.py <folder> [port]
Each message received goes into <folder>/<n>/: message.eml as received and each attachment under its file name.
"""
import email
import os
import sys
import time
from email import policy

from aiosmtpd.controller import Controller


class FolderHandler:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        target = os.path.join(self.folder, "%d-%d-%d" % (time.time(), os.getpid(), self.count))
        os.makedirs(target + ".part")
        with open(os.path.join(target + ".part", "message.eml"), "wb") as f:
            f.write(envelope.content)
        message = email.message_from_bytes(envelope.content, policy=policy.default)
        for part in message.iter_attachments():
            name = os.path.basename(part.get_filename() or "attachment")
            with open(os.path.join(target + ".part", name), "wb") as f:
                f.write(part.get_payload(decode=True))
        os.rename(target + ".part", target)
        return "250 Message accepted for delivery"


if __name__ == "__main__":
    folder = sys.argv[1]
    os.makedirs(folder, exist_ok=True)
    controller = Controller(FolderHandler(folder), hostname="127.0.0.1", port=int(sys.argv[2]) if len(sys.argv) > 2 else 2525)
    controller.start()
    try:
        while True:
            time.sleep(3600)
    finally:
        controller.stop()
