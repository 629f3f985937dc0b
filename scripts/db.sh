#!/usr/bin/env bash
# Makes MariaDB ready for the API on this machine: installs mariadb-server when it is missing,
# starts it when it is not running, and creates the login that src/appsettings.json names.
# Safe to run twice.
set -e
settings=$(<"${BASH_SOURCE%/*}/../src/appsettings.json")
[[ $settings =~ User=([^\;\"]*) ]] && user=${BASH_REMATCH[1]}
[[ $settings =~ Password=([^\;\"]*) ]] && password=${BASH_REMATCH[1]}
[[ $settings =~ Database=([^\;\"]*) ]] && database=${BASH_REMATCH[1]}

if ! command -v mariadb >/dev/null || [ ! -x /usr/sbin/mariadbd ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  service mariadb start
fi
# The tests use a database of their own, named after the main one.
mariadb <<SQL
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
GRANT ALL PRIVILEGES ON \`$database\`.* TO '$user'@'localhost';
GRANT ALL PRIVILEGES ON \`${database}_test\`.* TO '$user'@'localhost';
SQL
