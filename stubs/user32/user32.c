/* A stand-in for user32.dll, which only Windows has: RegisterWindowMessageW alone.
   It gives the same number in 0xC000..0xFFFF for the same name, and a new one for each new name. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static uint16_t *names[0x4000];
static unsigned count;

static size_t length(const uint16_t *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

unsigned RegisterWindowMessageW(const uint16_t *name)
{
    size_t size;
    unsigned i;
    if (name == NULL)
        return 0;
    size = (length(name) + 1) * sizeof *name;
    for (i = 0; i < count; i++)
        if ((length(names[i]) + 1) * sizeof *name == size && memcmp(names[i], name, size) == 0)
            return 0xC000 + i;
    if (count == 0x4000 || (names[count] = malloc(size)) == NULL)
        return 0;
    memcpy(names[count], name, size);
    return 0xC000 + count++;
}
