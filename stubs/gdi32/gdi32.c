/* Stand-in for the Windows graphics library gdi32: adding a font file to this session's fonts
   (AddFontResource), which 011's notes call after copying their symbol font into the Windows fonts
   folder. There is no font table here: the file is counted as one font when it can be read, as
   the call counts the fonts it added (0: the file is missing). Backslashes in the path are
   separators. */
#include <stdio.h>

int AddFontResource(const char *path)
{
    char name[4096];
    size_t i;
    FILE *f;
    for (i = 0; path[i] && i < sizeof name - 1; i++) name[i] = path[i] == '\\' ? '/' : path[i];
    name[i] = 0;
    f = fopen(name, "rb");
    if (!f) return 0;
    fclose(f);
    return 1;
}
