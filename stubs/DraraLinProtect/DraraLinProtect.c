/*
 * Stand-in for the maker's native DraraLinProtect.dll, which can't be had here.
 * GetPwd(id, buffer) writes the database password into the caller's buffer (512 chars at most,
 * as DbHelper sizes it). The password comes from the environment variable
 * DRARALIN_DB_PASSWORD; without it the buffer gets "" and the database will not open.
 */
#include <stdlib.h>
#include <string.h>

void GetPwd(int id, char *buffer)
{
    const char *password = getenv("DRARALIN_DB_PASSWORD");
    (void)id;
    strncpy(buffer, password ? password : "", 511);
    buffer[511] = '\0';
}
