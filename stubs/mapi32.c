/* Stand-in for the Windows mapi32.dll MAPISendMail under Mono (built as libmapi32.so beside the assemblies).
   There is no mail client here, so no compose or logon dialog is shown: the message is delivered as an
   RFC 822 file (<time>-<pid>-<n>.eml), its attachments as base64 MIME parts, into the outbox folder
   $PFO2_OUTBOX (default $HOME/PFO2-outbox), and the MAPI code of what happened is returned. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef struct { uint32_t reserved, recip_class; char *name, *address; uint32_t entry_id_size; void *entry_id; } MapiRecipDesc;
typedef struct { uint32_t reserved, flags, position; char *path_name, *file_name; void *file_type; } MapiFileDesc;
typedef struct {
    uint32_t reserved; char *subject, *note_text, *message_type, *date_received, *conversation_id;
    uint32_t flags; MapiRecipDesc *originator; uint32_t recip_count; MapiRecipDesc *recips;
    uint32_t file_count; MapiFileDesc *files;
} MapiMessage;

enum { SUCCESS_SUCCESS = 0, MAPI_E_FAILURE = 2, MAPI_E_ATTACHMENT_NOT_FOUND = 11,
       MAPI_E_ATTACHMENT_OPEN_FAILURE = 12, MAPI_E_BAD_RECIPTYPE = 15, MAPI_E_INVALID_RECIPS = 25 };

/* A Windows path ("C:\x\y" or "/home/u\y") is tried as given, then with its backslashes as slashes. */
static FILE *open_attachment(const char *path, int *found)
{
    struct stat st;
    char *unix_path, *p;
    FILE *f = NULL;
    *found = 0;
    if (path == NULL || !*path) return NULL;
    if (stat(path, &st) == 0) { *found = 1; return fopen(path, "rb"); }
    unix_path = strdup(path);
    for (p = unix_path; *p; p++) if (*p == '\\') *p = '/';
    if (stat(unix_path, &st) == 0) { *found = 1; f = fopen(unix_path, "rb"); }
    free(unix_path);
    return f;
}

static const char *base_name(const char *path)
{
    const char *p, *name = path;
    for (p = path; *p; p++) if (*p == '/' || *p == '\\') name = p + 1;
    return name;
}

static void write_base64(FILE *out, FILE *in)
{
    static const char digits[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    unsigned char b[57];
    size_t n, i;
    while ((n = fread(b, 1, sizeof b, in)) > 0) {   /* 57 bytes make one 76-character line */
        for (i = 0; i < n; i += 3) {
            unsigned v = b[i] << 16 | (i + 1 < n ? b[i + 1] << 8 : 0) | (i + 2 < n ? b[i + 2] : 0);
            fputc(digits[v >> 18 & 63], out); fputc(digits[v >> 12 & 63], out);
            fputc(i + 1 < n ? digits[v >> 6 & 63] : '=', out); fputc(i + 2 < n ? digits[v & 63] : '=', out);
        }
        fputs("\r\n", out);
    }
}

/* "SMTP:" is MAPI's address-type prefix; the mail header takes the bare address. */
static const char *bare_address(const MapiRecipDesc *r)
{
    const char *a = r->address && *r->address ? r->address : r->name;
    return a && strncmp(a, "SMTP:", 5) == 0 ? a + 5 : (a ? a : "");
}

uint32_t MAPISendMail(void *session, void *ui_param, MapiMessage *msg, uint32_t flags, uint32_t reserved)
{
    static const char *days[] = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
    static const char *months[] = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
    static int sent = 0;
    static const char *headers[] = { NULL, "To", "Cc", "Bcc" };
    char dir[4096], file[4200], zone[8];
    const char *env = getenv("PFO2_OUTBOX"), *home = getenv("HOME"), *user = getenv("USER"), *text;
    FILE **parts, *out;
    time_t now = time(NULL);
    struct tm tm;
    uint32_t i, k;
    int found, failed;
    (void)session; (void)ui_param; (void)flags; (void)reserved;

    if (msg == NULL) return MAPI_E_FAILURE;
    if (msg->recip_count == 0) return MAPI_E_INVALID_RECIPS;
    for (i = 0; i < msg->recip_count; i++)
        if (msg->recips[i].recip_class < 1 || msg->recips[i].recip_class > 3) return MAPI_E_BAD_RECIPTYPE;

    /* Every attachment is opened before anything is written, so a bad one leaves no message behind. */
    parts = calloc(msg->file_count + 1, sizeof *parts);
    if (parts == NULL) return MAPI_E_FAILURE;
    for (i = 0; i < msg->file_count; i++) {
        parts[i] = open_attachment(msg->files[i].path_name, &found);
        if (parts[i] == NULL) {
            for (k = 0; k < i; k++) fclose(parts[k]);
            free(parts);
            return found ? MAPI_E_ATTACHMENT_OPEN_FAILURE : MAPI_E_ATTACHMENT_NOT_FOUND;
        }
    }

    if (env && *env) snprintf(dir, sizeof dir, "%s", env);
    else snprintf(dir, sizeof dir, "%s/PFO2-outbox", home ? home : ".");
    mkdir(dir, 0755);
    snprintf(file, sizeof file, "%s/%ld-%d-%d.eml", dir, (long)now, (int)getpid(), ++sent);
    out = fopen(file, "wb");
    if (out == NULL) {
        for (i = 0; i < msg->file_count; i++) fclose(parts[i]);
        free(parts);
        return MAPI_E_FAILURE;
    }

    localtime_r(&now, &tm);
    strftime(zone, sizeof zone, "%z", &tm);
    if (msg->originator && bare_address(msg->originator)[0])
        fprintf(out, "From: %s\r\n", bare_address(msg->originator));
    else
        fprintf(out, "From: %s@localhost\r\n", user ? user : "user");
    for (i = 0; i < msg->recip_count; i++) {
        const MapiRecipDesc *r = &msg->recips[i];
        if (r->name && *r->name && strcmp(r->name, bare_address(r)) != 0)
            fprintf(out, "%s: %s <%s>\r\n", headers[r->recip_class], r->name, bare_address(r));
        else
            fprintf(out, "%s: %s\r\n", headers[r->recip_class], bare_address(r));
    }
    fprintf(out, "Subject: %s\r\nDate: %s, %02d %s %d %02d:%02d:%02d %s\r\n", msg->subject ? msg->subject : "",
            days[tm.tm_wday], tm.tm_mday, months[tm.tm_mon], tm.tm_year + 1900, tm.tm_hour, tm.tm_min, tm.tm_sec, zone);
    fprintf(out, "MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"PFO2-part-%ld\"\r\n\r\n", (long)now);
    fprintf(out, "--PFO2-part-%ld\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\n\r\n", (long)now);
    for (text = msg->note_text ? msg->note_text : ""; *text; text++) {
        if (*text == '\n' && (text == msg->note_text || text[-1] != '\r')) fputc('\r', out);
        fputc(*text, out);
    }
    fputs("\r\n", out);
    for (i = 0; i < msg->file_count; i++) {
        const char *name = msg->files[i].file_name && *msg->files[i].file_name
            ? msg->files[i].file_name : base_name(msg->files[i].path_name);
        fprintf(out, "--PFO2-part-%ld\r\nContent-Type: application/octet-stream; name=\"%s\"\r\n"
                "Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"%s\"\r\n\r\n",
                (long)now, name, name);
        write_base64(out, parts[i]);
        fclose(parts[i]);
    }
    free(parts);
    fprintf(out, "--PFO2-part-%ld--\r\n", (long)now);
    failed = ferror(out);
    if (fclose(out) != 0 || failed) { remove(file); return MAPI_E_FAILURE; }
    return SUCCESS_SUCCESS;
}
