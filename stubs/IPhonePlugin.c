/* A stand-in for the iPhone app's native plugin (its ad service and the App Store), not the plugin:
   each call reports its own name to the engine stand-in and returns 0. */

static void (*report)(const char *name);

void IPhonePluginSetReport(void (*callback)(const char *name))
{
    report = callback;
}

static float Called(const char *name)
{
    if (report) report(name);
    return 0;
}

float IOSShowCBAds(void) { return Called("IOSShowCBAds"); }

float IOSShowRateAlert(void) { return Called("IOSShowRateAlert"); }

float IOSOpenRate(void) { return Called("IOSOpenRate"); }
