/* Stand-in: substitui a função GetLocalTime da Kernel32.dll do Windows, que não existe no Linux.
   Preenche a estrutura SYSTEMTIME (oito shorts) com a hora local da máquina, lida por localtime_r.
   O Mono carrega esta biblioteca (libKernel32.so) pelo dllmap de AppHelpers.dll.config. */
#include <sys/time.h>
#include <time.h>

typedef struct {
    short year, month, day_of_week, day, hour, minute, second, milliseconds;
} SystemTime;

void GetLocalTime(SystemTime *time_out) {
    struct timeval now;
    struct tm local;

    gettimeofday(&now, NULL);
    localtime_r(&now.tv_sec, &local);

    time_out->year = (short)(local.tm_year + 1900);
    time_out->month = (short)(local.tm_mon + 1);
    time_out->day_of_week = (short)local.tm_wday;
    time_out->day = (short)local.tm_mday;
    time_out->hour = (short)local.tm_hour;
    time_out->minute = (short)local.tm_min;
    time_out->second = (short)local.tm_sec;
    time_out->milliseconds = (short)(now.tv_usec / 1000);
}
