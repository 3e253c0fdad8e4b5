export LD_LIBRARY_PATH := $(CURDIR)/stubs

stubs/libole32.so: stubs/ole32.c
	gcc -shared -fPIC -O2 -Wall -o $@ $< -lpthread

test: stubs/libole32.so
	dotnet test tests

run: stubs/libole32.so
	dotnet build example -nologo -v q -o example/bin/out
	mono example/bin/out/Example.exe

.PHONY: test run
