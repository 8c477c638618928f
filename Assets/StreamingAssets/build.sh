#!/bin/sh
# 由 data.sql 重新生成表数据库 data（SQLite），用 python3 自带的 sqlite3 模块
cd "$(dirname "$0")"
rm -f data
python3 -c '
import sqlite3
db = sqlite3.connect("data")
db.executescript(open("data.sql", encoding="utf-8").read())
db.commit()
db.close()
'
