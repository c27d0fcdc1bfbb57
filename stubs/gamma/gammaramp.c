/* Stand-in for the Windows gamma-ramp calls (user32 GetDC and ReleaseDC, gdi32
   GetDeviceGammaRamp and SetDeviceGammaRamp), which don't exist here. It keeps the display's
   3x256 gamma ramp in memory, starting as the linear identity ramp: entry i of each channel is
   i*256. */
#include <string.h>

static unsigned short ramp[3][256];

__attribute__((constructor)) static void identity_ramp(void)
{
    for (int c = 0; c < 3; c++)
        for (int i = 0; i < 256; i++)
            ramp[c][i] = (unsigned short)(i * 256);
}

void *GetDC(void *window)
{
    return ramp;
}

int GetDeviceGammaRamp(void *dc, unsigned short *out)
{
    memcpy(out, ramp, sizeof ramp);
    return 1;
}

int SetDeviceGammaRamp(void *dc, const unsigned short *in)
{
    memcpy(ramp, in, sizeof ramp);
    return 1;
}

int ReleaseDC(void *window, void *dc)
{
    return 1;
}
