# Sourced by the shell tests: check NAME EXPECTED ACTUAL counts a test as passed when ACTUAL is
# EXPECTED; summary NAME prints the counts and fails when a test failed.
passed=0
failed=0

check() {
    if [ "$2" == "$3" ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        printf 'FAILED: %s\n  expected: %s\n  actual:   %s\n' "$1" "$2" "$3"
    fi
}

summary() {
    echo "$1: $passed passed, $failed failed"
    [ "$failed" == 0 ]
}
