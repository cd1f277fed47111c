#!/bin/bash
# Builds everything into out/: the library, the stand-ins (managed and native), the tests and the example.
#   bash build.sh          build only
#   bash build.sh test     build, then run every test under Mono and Xvfb
#   bash build.sh example  build, then run the example program
set -e
cd "$(dirname "$0")"
mkdir -p out
for project in stubs/DevExpress/DevExpress.csproj stubs/Devart.Data.Oracle/Devart.Data.Oracle.csproj \
               src/ZenmeMex.Oracle.ConnectionPoolWrapper.csproj stubs/ConnPoolLib/ConnPoolLib.StandIn.csproj \
               tests/ZenmeMex.Oracle.ConnectionPoolWrapper.Tests.csproj example/Example.csproj; do
  dotnet build "$project" -nologo -v q
done
gcc -shared -fPIC -O2 -o out/libkernel32.so stubs/kernel32/kernel32.c -ldl
gcc -shared -fPIC -O2 -o out/ConnPoolLib.dll stubs/ConnPoolLib/ConnPoolLib.c -ldl
# Each run starts its search for a free display at a number of its own, not at the one the last run may still hold.
# Without -noreset Xvfb resets when its first client leaves, and a program that connects again at once may be refused.
display="-a -n $((100 + $$ % 800)) -s -noreset"
case "$1" in
  test)
    cd out
    xvfb-run $display mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
      ZenmeMex.Oracle.ConnectionPoolWrapper.Tests.dll -noshadow -parallel none -xml TestResults.xml
    python3 -c "import xml.etree.ElementTree as t; a = t.parse('TestResults.xml').getroot()[0]; print(a.get('passed') + ' passed, ' + a.get('failed') + ' failed')"
    ;;
  example)
    cd out
    CONNPOOL_STANDIN="$PWD/../example/world/ConnPoolLib.xml" xvfb-run $display mono Example.exe
    ;;
esac
