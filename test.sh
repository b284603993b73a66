#!/usr/bin/env bash
# Starts PostgreSQL, (re)creates the test database, builds and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
stubs/db.sh --fresh ixlelin_test stubs/framework.sql db/schema.sql
dotnet test tests/Tests.csproj "$@"
