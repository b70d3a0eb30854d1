/*
 * Stand-in for Windows' kernel32 GetLocaleInfo, for running Selmetra under Mono off Windows.
 * Only LOCALE_SDECIMAL is answered: the decimal separator of the user's LC_NUMERIC locale,
 * as the environment (LC_ALL, LC_NUMERIC, LANG) sets it at the time of the call.
 */
#define _GNU_SOURCE
#include <langinfo.h>
#include <locale.h>
#include <string.h>

#define LOCALE_SDECIMAL 14u

/* Returns the characters written including the terminating null, or 0 when there is no answer. */
int GetLocaleInfo(unsigned int locale, unsigned int lctype, char *data, int size)
{
    (void)locale;
    if (lctype != LOCALE_SDECIMAL || data == NULL)
        return 0;
    locale_t numeric = newlocale(LC_NUMERIC_MASK, "", (locale_t)0);
    if (numeric == (locale_t)0)
        return 0;
    int written = 0;
    const char *separator = nl_langinfo_l(RADIXCHAR, numeric);
    int length = (int)strlen(separator) + 1;
    if (length <= size) {
        memcpy(data, separator, length);
        written = length;
    }
    freelocale(numeric);
    return written;
}
