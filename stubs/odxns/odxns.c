/*
 * Stand-in for the engine's native network library odxns.dll (loaded by Mono as libodxns.so),
 * which can't be had here. It holds only the entry points the project reaches: nsconnect makes
 * a real TCP connection to host:port (sending and receiving the buffers it is given) and
 * nsdisconnect closes it. This machine's name and "localhost" are reached on 127.0.0.1; any
 * other host is reported unreachable without sending anything.
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <unistd.h>

#define DL_MSG_SOCKET_ERROR 17820

static int is_this_machine(const char *host)
{
    char name[256] = "";
    size_t n = strcspn(host, ".");
    gethostname(name, sizeof name - 1);
    return !strcasecmp(host, "localhost") || !strcasecmp(host, name)
        || (n == strcspn(name, ".") && !strncasecmp(host, name, n) && host[n] == 0);
}

int nsconnect(int *instance, const char *host, int port, const char *appName, const char *options,
              int sendLength, const void *sendBuffer, int recvLength, void *recvBuffer, int *returnedLength)
{
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons((unsigned short)port) };
    int fd;
    *returnedLength = 0;
    if (!host || !is_this_machine(host) || port <= 0 || port > 65535) return DL_MSG_SOCKET_ERROR;
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if ((fd = socket(AF_INET, SOCK_STREAM, 0)) < 0) return DL_MSG_SOCKET_ERROR;
    if (connect(fd, (struct sockaddr *)&a, sizeof a) != 0
        || (sendLength > 0 && send(fd, sendBuffer, sendLength, 0) != sendLength)) {
        close(fd);
        return DL_MSG_SOCKET_ERROR;
    }
    if (recvLength > 0) {
        ssize_t got = recv(fd, recvBuffer, recvLength, 0);
        if (got < 0) { close(fd); return DL_MSG_SOCKET_ERROR; }
        *returnedLength = (int)got;
    }
    *instance = fd;
    return 0;
}

int nsdisconnect(int instance, const char *options)
{
    return close(instance) == 0 ? 0 : DL_MSG_SOCKET_ERROR;
}
