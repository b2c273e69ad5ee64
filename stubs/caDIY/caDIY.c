/*
 * Stand-in for the native licence library caDIYx86.dll / caDIYx64.dll that caDIYCtl.cs imports
 * (the real library is not part of the sources). It knows no key: every licence check returns
 * the NG value that caDIYCtl.cs and its callers treat as "not licensed", and the other calls
 * report an error. So the program always stays in trial. Exports are cdecl (the C default),
 * strings UTF-16.
 */
#include <stdint.h>

#ifdef _WIN32
#define EXPORT __declspec(dllexport)
#else
#define EXPORT __attribute__((visibility("default")))
#endif

typedef const uint16_t *wstr;

#define ERR_NO_LICENCE_LIBRARY (-1)

EXPORT int Get_caDIY(wstr mail, wstr key)              { (void)mail; (void)key; return 29;   /* NG_VAL_V1 */ }
EXPORT int Get_caDIY_Add(wstr mail, wstr key)          { (void)mail; (void)key; return 5417; /* NG_VAL_V1_TO_PLUS */ }
EXPORT int Get_caDIY_Double(wstr mail, wstr key)       { (void)mail; (void)key; return 9439; /* NG_VAL_PLUS */ }
EXPORT int Get_caDIY_Multi(wstr mail, wstr key)        { (void)mail; (void)key; return 2430; /* NG_VAL_PLUS_TO_CROSS */ }
EXPORT int Get_caDIY_Triple(wstr mail, wstr key)       { (void)mail; (void)key; return 5056; /* NG_VAL_CROSS */ }
EXPORT int Get_caDIY_Double_Hit(wstr mail, wstr key)   { (void)mail; (void)key; return 2285; /* NG_VAL_PLUS_CP */ }
EXPORT int Get_caDIY_Triple_Score(wstr mail, wstr key) { (void)mail; (void)key; return 7420; /* NG_VAL_CROSS_CP */ }

EXPORT int Initialize_caDIY(int param)       { (void)param; return ERR_NO_LICENCE_LIBRARY; }
EXPORT int UnInitialize_caDIY(void)          { return ERR_NO_LICENCE_LIBRARY; }
EXPORT int Calc_caDIY(int a, int b)          { (void)a; (void)b; return ERR_NO_LICENCE_LIBRARY; }
EXPORT int GetLastError_caDIY(void)          { return ERR_NO_LICENCE_LIBRARY; }
EXPORT double Add_caDIY(double a, double b)  { (void)a; (void)b; return 0.0; }
