/*
 * Stand-in for the Welnetix server (welnetix.exe / odxnet.exe; the engine itself can't be had, see README
 * "Stand-ins"). "-port=N" listens on 127.0.0.1:N and holds the sessions the driver stand-in opens there until
 * they close; "-port=N -shutdown" asks the running server on that port to stop. Status lines go to stdout.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <poll.h>
#include <signal.h>
#include <sys/socket.h>
#include <netinet/in.h>
#include <arpa/inet.h>

#define MAXCLIENTS 256

int main(int argc, char **argv)
{
    int port = 7555, shutdown_ = 0;
    for (int i = 1; i < argc; i++) {
        if (strncmp(argv[i], "-port=", 6) == 0) port = atoi(argv[i] + 6);
        else if (strcmp(argv[i], "-shutdown") == 0) shutdown_ = 1;
    }
    setvbuf(stdout, NULL, _IOLBF, 0);
    signal(SIGPIPE, SIG_IGN);
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(port) };
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    int s = socket(AF_INET, SOCK_STREAM, 0);

    if (shutdown_) {
        if (connect(s, (struct sockaddr *)&a, sizeof a) != 0) { printf("Welnetix is not running on port %d.\n", port); return 1; }
        write(s, "SHUTDOWN\n", 9);
        char b; read(s, &b, 1);                              /* the server closes the socket when it stops */
        printf("Welnetix on port %d stopped.\n", port);
        return 0;
    }

    int on = 1;
    setsockopt(s, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
    if (bind(s, (struct sockaddr *)&a, sizeof a) != 0 || listen(s, 16) != 0) {
        printf("Welnetix cannot listen on port %d: port in use.\n", port); return 1;
    }
    printf("Welnetix server (stand-in) pid %d\n", (int)getpid());
    printf("Listening on 127.0.0.1 port %d\n", port);

    struct pollfd p[MAXCLIENTS + 1] = { { s, POLLIN, 0 } };
    int n = 1;
    for (;;) {
        if (poll(p, n, -1) < 0) continue;
        if (p[0].revents & POLLIN) {
            int c = accept(s, NULL, NULL);
            if (c >= 0 && n <= MAXCLIENTS) { p[n++] = (struct pollfd){ c, POLLIN, 0 }; printf("Session opened (%d open)\n", n - 1); }
            else if (c >= 0) close(c);
        }
        for (int i = n - 1; i >= 1; i--) {
            if (!p[i].revents) continue;
            char buf[256]; ssize_t r = read(p[i].fd, buf, sizeof buf - 1);
            if (r > 0) {
                buf[r] = 0;
                if (strstr(buf, "SHUTDOWN")) {
                    printf("Shutdown requested; closing %d session(s)\n", n - 2);
                    for (int k = 1; k < n; k++) close(p[k].fd);
                    close(s);
                    printf("Welnetix server stopped\n");
                    return 0;
                }
                continue;
            }
            close(p[i].fd); p[i] = p[--n];
            printf("Session closed (%d open)\n", n - 1);
        }
    }
}
