/*
 * Shared by the stand-ins in this folder (not a stand-in itself): converts the UTF-16 strings
 * that Mono hands to native code for CharSet.Unicode / LPWStr parameters into UTF-8 for the
 * Linux C library, and back.
 */
#ifndef STUBS_UTF16_H
#define STUBS_UTF16_H

#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t char16;

/* UTF-16 (NUL-terminated) -> newly allocated UTF-8; NULL stays NULL. */
static char *utf16_to_utf8(const char16 *s)
{
    if (s == NULL)
        return NULL;
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 4 + 1), *p = out;
    if (out == NULL)
        return NULL;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = '\0';
    return out;
}

#endif
