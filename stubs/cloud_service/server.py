#!/usr/bin/env python3
"""Stand-in for the cloud statistics service that LannoRen's find page asks (CloudMatrixService).

Not the real service: a small HTTP server on 127.0.0.1. GET /interval answers a CloudResult JSON
(UUIDTotalCount, TotalSetupCount, TotalUsageCount, TotalUninstallCount, AppInfoList) that it
computes from a records file, read anew on every request. The records file is CSV with the header
uuId,appName,type,date: one line per uploaded event, type being one of LannoRen's UploadType names
(UsageCount, SetupCount, UninstallCount). AppInfoList has one entry per uuId and appName, with its
counts and the latest date as updateDate; UUIDTotalCount is the number of distinct uuIds.

Start: python3 stubs/cloud_service/server.py [--port 8089] [--records stubs/cloud_service/records.csv]
"""
import argparse
import csv
import json
import os
from http.server import BaseHTTPRequestHandler, HTTPServer

COUNTERS = {"UsageCount": "usageCount", "SetupCount": "setupCount", "UninstallCount": "uninstallCount"}


def cloud_result(records_path):
    apps = {}
    with open(records_path, newline="", encoding="utf-8") as f:
        for row in csv.DictReader(f):
            key = (row["uuId"], row["appName"])
            app = apps.setdefault(key, {"uuId": row["uuId"], "appName": row["appName"], "usageCount": 0,
                                        "setupCount": 0, "uninstallCount": 0, "updateDate": ""})
            app[COUNTERS[row["type"]]] += 1
            app["updateDate"] = max(app["updateDate"], row["date"])
    app_list = list(apps.values())
    return {
        "UUIDTotalCount": len({a["uuId"] for a in app_list}),
        "TotalSetupCount": sum(a["setupCount"] for a in app_list),
        "TotalUsageCount": sum(a["usageCount"] for a in app_list),
        "TotalUninstallCount": sum(a["uninstallCount"] for a in app_list),
        "AppInfoList": app_list,
    }


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8089)
    parser.add_argument("--records", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "records.csv"))
    args = parser.parse_args()

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            if self.path.split("?")[0] != "/interval":
                self.send_error(404)
                return
            body = json.dumps(cloud_result(args.records)).encode("utf-8")
            self.send_response(200)
            self.send_header("Content-Type", "application/json; charset=utf-8")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

    server = HTTPServer(("127.0.0.1", args.port), Handler)
    print(f"cloud service stand-in on http://127.0.0.1:{args.port}/interval, records {args.records}")
    server.serve_forever()


if __name__ == "__main__":
    main()
