# Environment for running the programs and tests from the build folder (sourced by test.sh and the start commands).
root=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
export OUT="${OUT:-$root/out}"
export WELNETIX_HOME="$root/WELNETIX_HOME"
export LD_LIBRARY_PATH="$OUT${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export ODBCSYSINI="$OUT/odbc"
export MONO_IOMAP=all
