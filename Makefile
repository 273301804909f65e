# Builds the stand-ins of stubs/ with gcc, then everything with the dotnet SDK (net48, run by Mono).
STUBS = stubs/build
ISP = src/MainPage/Resources/QuasatiaUpdate.dll
export LD_LIBRARY_PATH := $(CURDIR)/$(STUBS):$(LD_LIBRARY_PATH)

# Mono names another process by its host binary and its own by its assembly: a copy of the
# host named MainPage lets a second copy of the program find the first, as on Windows.
build: stubs
	dotnet build MainPage.slnx
	for bin in src/MainPage tests/MainPage.Tests; do \
	  cp "$$(readlink -f "$$(command -v mono)")" $$bin/bin/Debug/net48/MainPage; done

stubs: $(STUBS)/libhid.so $(ISP)

$(STUBS)/libhid.so: stubs/hid.c stubs/devices.h
	mkdir -p $(STUBS)
	gcc -shared -fPIC -Wall -o $@ stubs/hid.c
	ln -sf libhid.so $(STUBS)/libsetupapi.so
	ln -sf libhid.so $(STUBS)/libkernel32.so

$(ISP): stubs/isp.c stubs/devices.h
	gcc -shared -fPIC -Wall -o $@ stubs/isp.c

test: build
	xvfb-run -a dotnet test MainPage.slnx --no-build

start: build
	cd src/MainPage/bin/Debug/net48 && HID_DEVICE_LIST=$(CURDIR)/stubs/devices.txt xvfb-run -a ./MainPage MainPage.exe

example: build
	xvfb-run -a mono examples/TrackBarExample/bin/Debug/net48/TrackBarExample.exe

.PHONY: build stubs test start example
