#!/usr/bin/env bash
# The site's commands:  bash site.sh test | db FILE
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
WEB="$ROOT/002_PelleTroERPWeb/src"
export MONO_IOMAP=all

# Creates the database FILE from App_Data/schema.sql when it is missing.
ensure_db() {
  local file="$1"
  if [ ! -f "$file" ]; then
    mkdir -p "$(dirname "$file")"
    sqlite3 "$file" < "$WEB/App_Data/schema.sql"
    sqlite3 "$file" 'PRAGMA journal_mode=WAL;' > /dev/null
  fi
}

case "${1:-}" in
  db)
    ensure_db "$2" ;;
  test)
    cd "$ROOT"
    dotnet build PelleTro.sln
    dotnet test PelleTro.sln --no-build ;;
  *)
    echo "usage: bash site.sh test | db FILE" >&2; exit 2 ;;
esac
