/* Stand-in for MiddlewareWrapper.dll, the native middleware of the "Tornado" amplifiers that 032's MiddleWare calls
   (it can't be had here). For Mono on Linux: built by build/MiddleWareInterface with gcc into libMiddlewareWrapper.so,
   which the library's .dll.config maps the DLL to. No amplifier is attached: the middleware starts and stops, keeps
   the event callback it is given (it never fires one), a scan finds no device, and selecting an amplifier by serial
   or name finds none (0, "no error", with the id left as the caller set it). Only the calls MiddleWare makes are here;
   the per-amplifier calls are reached only with an amplifier. */

typedef void (*EventCallback)(int eventType, int data, void *ptr);

static int initialized;
static EventCallback globalEvent;

int Initialize(void) { initialized = 1; return 0; }

int Destroy(void) { initialized = 0; globalEvent = 0; return 0; }

int SetGlobalEventFunc(EventCallback func) { globalEvent = func; return 0; }

int ScanForDevices(int *numDevices) { *numDevices = 0; return 0; }

int AliveBySerial(const void *serialNumber, unsigned char *alive) { (void) serialNumber; *alive = 0; return 0; }

int SelectAmplifierBySerialNumber(const void *serialNumber, int *id, int ampID) { (void) serialNumber; (void) id; (void) ampID; return 0; }

int SelectAmplifierByDeviceName(const void *deviceName, int *id, int ampID) { (void) deviceName; (void) id; (void) ampID; return 0; }

int UpdateStatus(void) { return 0; }
