/* Stand-in for the parallel-port driver inpout32.dll that ParallelPort.Output calls through
 * Out32. There is no LED board here: the driver keeps the last byte written to each port in a
 * small text file, one "port value" line per port, named by the setting PARALLEL_PORT_FILE
 * (default parallel-port.txt in the working folder). The file is written anew and renamed into place
 * on every call, so a reader never sees it half written and its size stays bounded however often
 * the game writes. */
#include <stdio.h>
#include <stdlib.h>

#define MAX_PORTS 16

static int ports[MAX_PORTS];
static unsigned char bytes[MAX_PORTS];
static int used;

void Out32(short port, short data)
{
    int i = 0;
    while (i < used && ports[i] != port)
        i++;
    if (i == used) {
        if (used == MAX_PORTS)
            return;
        ports[used++] = port;
    }
    bytes[i] = (unsigned char)data;

    const char *name = getenv("PARALLEL_PORT_FILE");
    char temporary[4096];
    if (name == NULL)
        name = "parallel-port.txt";
    snprintf(temporary, sizeof temporary, "%s.tmp", name);
    FILE *file = fopen(temporary, "w");
    if (file == NULL)
        return;
    for (int j = 0; j < used; j++)
        fprintf(file, "%d %d\n", ports[j], bytes[j]);
    fclose(file);
    rename(temporary, name);
}
