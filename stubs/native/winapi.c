/*
 * Stand-in for the Windows API DLLs (user32, shell32, kernel32, mpr, uxtheme) that the
 * program's own DllImports name. Mono maps those DLL names to this library through the
 * <dllmap> entries of MyFinder.exe.config (MyFinder/App.config).
 *
 * Real work where a job rests on it: CopyFileEx and MoveFileWithProgress (copy or move with
 * the progress callback), SHFileOperation (copy, move, delete to the trash or for good,
 * rename), WritePrivateProfileString (ini file), ShellExecute/ShellExecuteEx (start the
 * program or open the file, without waiting). Plain answers elsewhere: no themes, no window
 * messages, no popup menus, no network dialogs, never formats a drive.
 *
 * Strings: CharSet.Ansi/Auto arrive in UTF-8, CharSet.Unicode in UTF-16 (Mono on Linux).
 * Paths may hold backslashes; they are read as '/'.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

#define BOOL int
#define TRUE 1
#define FALSE 0

/* ---------------------------------------------------------------- helpers */

/* Copy of a path with '\' read as '/'. */
static char *chemin(const char *s)
{
	char *p, *r;
	if (s == NULL)
		return NULL;
	r = strdup(s);
	for (p = r; *p; p++)
		if (*p == '\\')
			*p = '/';
	return r;
}

/* UTF-16 -> UTF-8 for n units. */
static char *utf8(const uint16_t *s, size_t n)
{
	char *r = malloc(n * 3 + 1), *o = r;
	size_t i;
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) *o++ = (char)c;
		else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
		else { *o++ = 0xF0 | (c >> 18); *o++ = 0x80 | ((c >> 12) & 0x3F); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
	}
	*o = 0;
	return r;
}

/* A double-NUL-terminated UTF-16 list -> NULL-terminated array of UTF-8 paths. */
static char **liste(const uint16_t *s)
{
	char **r = calloc(1, sizeof(char *));
	int n = 0;
	while (s != NULL && *s) {
		size_t len = 0;
		char *u;
		while (s[len]) len++;
		u = utf8(s, len);
		r = realloc(r, (n + 2) * sizeof(char *));
		r[n++] = chemin(u);
		r[n] = NULL;
		free(u);
		s += len + 1;
	}
	return r;
}

static void libere(char **l)
{
	int i;
	for (i = 0; l[i]; i++) free(l[i]);
	free(l);
}

static int est_dossier(const char *p)
{
	struct stat st;
	return stat(p, &st) == 0 && S_ISDIR(st.st_mode);
}

static const char *nom(const char *p)
{
	const char *s = strrchr(p, '/');
	return s ? s + 1 : p;
}

static char *joint(const char *a, const char *b)
{
	char *r = malloc(strlen(a) + strlen(b) + 2);
	sprintf(r, "%s%s%s", a, (*a && a[strlen(a) - 1] == '/') ? "" : "/", b);
	return r;
}

static void cree_dossiers(const char *p)
{
	char *t = strdup(p), *s;
	for (s = t + 1; *s; s++)
		if (*s == '/') { *s = 0; mkdir(t, 0777); *s = '/'; }
	mkdir(t, 0777);
	free(t);
}

/* ------------------------------------------------- copy with progress */

typedef int64_t (*PROGRESS_ROUTINE)(int64_t total, int64_t transferred, int64_t streamSize,
	int64_t streamTransferred, uint32_t streamNumber, uint32_t reason, uint32_t hSource,
	uint32_t hDest, uint32_t data);

#define PROGRESS_CANCEL 1
#define PROGRESS_STOP 2
#define PROGRESS_QUIET 3
#define CALLBACK_CHUNK_FINISHED 0
#define CALLBACK_STREAM_SWITCH 1

/* Copies one file; calls the routine at the start and after each chunk. */
static BOOL copie_fichier(const char *src, const char *dst, PROGRESS_ROUTINE rappel, void *data,
	int *annule, int echecSiExiste)
{
	char buf[65536];
	struct stat st;
	int in, out, err = 0;
	int64_t fait = 0, r = 0;
	ssize_t n = 0;
	struct timespec t[2];

	if ((in = open(src, O_RDONLY)) < 0)
		return FALSE;
	fstat(in, &st);
	out = open(dst, O_WRONLY | O_CREAT | (echecSiExiste ? O_EXCL : O_TRUNC), st.st_mode & 0777);
	if (out < 0) { err = errno; close(in); errno = err; return FALSE; }

	if (rappel)
		r = rappel(st.st_size, 0, st.st_size, 0, 1, CALLBACK_STREAM_SWITCH, 0, 0, (uint32_t)(uintptr_t)data);
	while (r != PROGRESS_CANCEL && r != PROGRESS_STOP && !(annule && *annule)
		&& (n = read(in, buf, sizeof buf)) > 0) {
		if (write(out, buf, n) != n) { err = errno ? errno : EIO; break; }
		fait += n;
		if (rappel && r != PROGRESS_QUIET)
			r = rappel(st.st_size, fait, st.st_size, fait, 1, CALLBACK_CHUNK_FINISHED, 0, 0, (uint32_t)(uintptr_t)data);
	}
	if (n < 0) err = errno;
	if (!err && (r == PROGRESS_CANCEL || r == PROGRESS_STOP || (annule && *annule)))
		err = ECANCELED;
	t[0] = st.st_atim;
	t[1] = st.st_mtim;
	if (!err) futimens(out, t);
	close(in);
	close(out);
	/* A cancelled copy leaves nothing behind; a stopped one keeps what was written. */
	if (err && r != PROGRESS_STOP) unlink(dst);
	errno = err;
	return err == 0;
}

BOOL CopyFileEx(const char *src, const char *dst, PROGRESS_ROUTINE rappel, void *data,
	int *annule, uint32_t flags)
{
	char *s = chemin(src), *d = chemin(dst);
	BOOL ok = copie_fichier(s, d, rappel, data, annule, flags & 1 /* COPY_FILE_FAIL_IF_EXISTS */);
	int err = errno;
	free(s); free(d);
	errno = err;
	return ok;
}

BOOL MoveFileWithProgress(const char *src, const char *dst, PROGRESS_ROUTINE rappel, void *data,
	uint32_t flags)
{
	char *s = chemin(src), *d = chemin(dst);
	struct stat st;
	BOOL ok = FALSE;
	int err = 0;

	if (lstat(s, &st) != 0)
		err = errno;
	else if (!(flags & 1 /* MOVEFILE_REPLACE_EXISTING */) && access(d, F_OK) == 0)
		err = EEXIST;
	else if (rename(s, d) == 0) {
		ok = TRUE;
		if (rappel && S_ISREG(st.st_mode)
			&& rappel(st.st_size, 0, st.st_size, 0, 1, CALLBACK_STREAM_SWITCH, 0, 0, (uint32_t)(uintptr_t)data) != PROGRESS_QUIET)
			rappel(st.st_size, st.st_size, st.st_size, st.st_size, 1, CALLBACK_CHUNK_FINISHED, 0, 0, (uint32_t)(uintptr_t)data);
	}
	else if (errno == EXDEV && (flags & 2 /* MOVEFILE_COPY_ALLOWED */) && S_ISREG(st.st_mode)) {
		ok = copie_fichier(s, d, rappel, data, NULL, 0);
		err = errno;
		if (ok) unlink(s);
	}
	else
		err = errno;
	free(s); free(d);
	errno = err;
	return ok;
}

/* The error codes read here come from errno (Marshal.GetLastWin32Error under Mono). */
int FormatMessage(int flags, const char *source, int id, int langue, char *buf, int taille, void *args)
{
	if (buf == NULL || taille <= 0)
		return 0;
	snprintf(buf, taille, "%s", strerror(id));
	return (int)strlen(buf);
}

/* ------------------------------------------------------ SHFileOperation */

typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	uint16_t fFlags;
	int fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCT;

#define FO_MOVE 1
#define FO_COPY 2
#define FO_DELETE 3
#define FO_RENAME 4
#define FOF_RENAMEONCOLLISION 0x0008
#define FOF_ALLOWUNDO 0x0040

static int supprime_arbre(const char *p)
{
	struct stat st;
	if (lstat(p, &st) != 0)
		return errno;
	if (S_ISDIR(st.st_mode)) {
		DIR *d = opendir(p);
		struct dirent *e;
		while (d && (e = readdir(d)) != NULL) {
			if (strcmp(e->d_name, ".") && strcmp(e->d_name, "..")) {
				char *f = joint(p, e->d_name);
				supprime_arbre(f);
				free(f);
			}
		}
		if (d) closedir(d);
		return rmdir(p) == 0 ? 0 : errno;
	}
	return unlink(p) == 0 ? 0 : errno;
}

static int copie_arbre(const char *src, const char *dst)
{
	struct stat st;
	int err = 0;
	if (stat(src, &st) != 0)
		return errno;
	if (S_ISDIR(st.st_mode)) {
		DIR *d;
		struct dirent *e;
		if (mkdir(dst, st.st_mode & 0777) != 0 && errno != EEXIST)
			return errno;
		d = opendir(src);
		while (d && (e = readdir(d)) != NULL) {
			if (strcmp(e->d_name, ".") && strcmp(e->d_name, "..")) {
				char *f = joint(src, e->d_name), *g = joint(dst, e->d_name);
				int r = copie_arbre(f, g);
				if (r && !err) err = r;
				free(f); free(g);
			}
		}
		if (d) closedir(d);
		return err;
	}
	return copie_fichier(src, dst, NULL, NULL, NULL, 0) ? 0 : errno;
}

/* Renames; across file systems, copies the tree then deletes the source. */
static int deplace(const char *src, const char *dst)
{
	int err;
	if (rename(src, dst) == 0)
		return 0;
	if (errno != EXDEV)
		return errno;
	if ((err = copie_arbre(src, dst)) != 0)
		return err;
	return supprime_arbre(src);
}

/* "Copie de x", then "Copie (2) de x", ... in the same folder. */
static char *nouveau_nom(const char *cible)
{
	char *dossier = strdup(cible), *s = strrchr(dossier, '/'), *r;
	const char *n = nom(cible);
	int i;
	if (s) *s = 0; else strcpy(dossier, ".");
	r = malloc(strlen(cible) + 32);
	for (i = 1;; i++) {
		if (i == 1) sprintf(r, "%s/Copie de %s", dossier, n);
		else sprintf(r, "%s/Copie (%d) de %s", dossier, i, n);
		if (access(r, F_OK) != 0) break;
	}
	free(dossier);
	return r;
}

/* Moves to the desktop trash ($XDG_DATA_HOME/Trash, freedesktop.org layout). */
static int corbeille(const char *p)
{
	const char *xdg = getenv("XDG_DATA_HOME"), *home = getenv("HOME");
	char base[PATH_MAX], dest[PATH_MAX], info[PATH_MAX], abs[PATH_MAX], date[32];
	time_t t = time(NULL);
	FILE *f;
	int i, err;
	if (realpath(p, abs) == NULL)
		return errno;
	if (xdg && *xdg) snprintf(base, sizeof base, "%s/Trash", xdg);
	else snprintf(base, sizeof base, "%s/.local/share/Trash", home ? home : "/tmp");
	snprintf(dest, sizeof dest, "%s/files", base); cree_dossiers(dest);
	snprintf(dest, sizeof dest, "%s/info", base); cree_dossiers(dest);
	for (i = 1;; i++) {
		if (i == 1) snprintf(dest, sizeof dest, "%s/files/%s", base, nom(abs));
		else snprintf(dest, sizeof dest, "%s/files/%s.%d", base, nom(abs), i);
		snprintf(info, sizeof info, "%s/info/%s.trashinfo", base, nom(dest));
		if (access(dest, F_OK) != 0 && access(info, F_OK) != 0) break;
	}
	strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&t));
	if ((f = fopen(info, "w")) == NULL)
		return errno;
	fprintf(f, "[Trash Info]\nPath=");
	for (i = 0; abs[i]; i++) {
		unsigned char c = abs[i];
		if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || strchr("/-_.~", c))
			fputc(c, f);
		else
			fprintf(f, "%%%02X", c);
	}
	fprintf(f, "\nDeletionDate=%s\n", date);
	fclose(f);
	/* The info goes with a move that left nothing in the trash. */
	if ((err = deplace(abs, dest)) != 0 && access(dest, F_OK) != 0)
		unlink(info);
	return err;
}

int SHFileOperation(SHFILEOPSTRUCT *op)
{
	char **de = liste(op->pFrom), **vers = liste(op->pTo);
	int i, n, err = 0, r;

	for (n = 0; de[n]; n++);
	for (i = 0; i < n; i++) {
		char *cible = NULL;
		r = 0;
		if (access(de[i], F_OK) != 0) {
			r = ENOENT;
		}
		else if (op->wFunc == FO_DELETE) {
			r = (op->fFlags & FOF_ALLOWUNDO) ? corbeille(de[i]) : supprime_arbre(de[i]);
		}
		else if (op->wFunc == FO_RENAME) {
			if (vers[0] == NULL) r = EINVAL;
			else {
				cible = strdup(vers[0]);
				if (access(cible, F_OK) == 0 && strcasecmp(cible, de[i]) != 0) r = EEXIST;
				else if (rename(de[i], cible) != 0) r = errno;
			}
			i = n;
		}
		else if (op->wFunc == FO_COPY || op->wFunc == FO_MOVE) {
			if (vers[0] == NULL)
				r = EINVAL;
			else if (n > 1 || est_dossier(vers[0])) {
				/* Into the destination folder, created when missing. */
				cree_dossiers(vers[0]);
				cible = joint(vers[0], nom(de[i]));
			}
			else
				cible = strdup(vers[0]);
			if (cible && access(cible, F_OK) == 0 && (op->fFlags & FOF_RENAMEONCOLLISION)
				&& !(op->wFunc == FO_MOVE && strcmp(cible, de[i]) == 0)) {
				char *autre = nouveau_nom(cible);
				free(cible);
				cible = autre;
			}
			if (cible && strcmp(cible, de[i]) == 0)
				r = op->wFunc == FO_COPY ? EEXIST : 0;	/* moved where it already is */
			else if (cible && strncmp(cible, de[i], strlen(de[i])) == 0 && cible[strlen(de[i])] == '/')
				r = EINVAL;		/* a folder into itself */
			else if (cible && op->wFunc == FO_COPY)
				r = copie_arbre(de[i], cible);
			else if (cible) {
				if (est_dossier(cible) && est_dossier(de[i])) {
					/* Moving a folder onto an existing one merges them. */
					r = copie_arbre(de[i], cible);
					if (!r) r = supprime_arbre(de[i]);
				}
				else
					r = deplace(de[i], cible);
			}
		}
		else
			r = EINVAL;
		if (r && !err) err = r;
		free(cible);
	}
	op->fAnyOperationsAborted = 0;
	libere(de);
	libere(vers);
	return err;
}

/* ----------------------------------------------------------- ini files */

BOOL WritePrivateProfileString(const char *section, const char *cle, const char *valeur, const char *fichier)
{
	char *p = chemin(fichier), *texte = NULL, **lignes = NULL, *l;
	int n = 0, i, debut = -1, fin = -1, trouve = -1, ok;
	size_t taille = 0;
	FILE *f;

	if (section == NULL || p == NULL) { free(p); return FALSE; }
	if ((f = fopen(p, "r")) != NULL) {
		texte = malloc(1);
		for (;;) {
			char b[4096];
			size_t m = fread(b, 1, sizeof b, f);
			if (m == 0) break;
			texte = realloc(texte, taille + m + 1);
			memcpy(texte + taille, b, m);
			taille += m;
		}
		texte[taille] = 0;
		fclose(f);
		for (l = texte; *l; ) {
			char *e = strchr(l, '\n');
			if (e) *e = 0;
			if (e && e > l && e[-1] == '\r') e[-1] = 0;
			lignes = realloc(lignes, (n + 1) * sizeof(char *));
			lignes[n++] = l;
			if (e == NULL) break;
			l = e + 1;
		}
	}
	/* The section runs from its header to the next header. */
	for (i = 0; i < n; i++) {
		const char *s = lignes[i];
		while (*s == ' ' || *s == '\t') s++;
		if (*s == '[') {
			if (debut >= 0 && fin < 0) fin = i;
			if (debut < 0 && strncasecmp(s + 1, section, strlen(section)) == 0 && s[1 + strlen(section)] == ']')
				debut = i;
		}
		else if (debut >= 0 && fin < 0 && cle != NULL) {
			const char *e = strchr(s, '=');
			size_t k = e ? (size_t)(e - s) : 0;
			while (k > 0 && (s[k - 1] == ' ' || s[k - 1] == '\t')) k--;
			if (e && k == strlen(cle) && strncasecmp(s, cle, k) == 0 && trouve < 0)
				trouve = i;
		}
	}
	if (debut >= 0 && fin < 0) fin = n;

	if ((f = fopen(p, "w")) == NULL) { free(p); free(texte); free(lignes); return FALSE; }
	for (i = 0; i < n; i++) {
		if (cle == NULL && i >= debut && i < fin) continue;		/* no key: the section goes */
		if (i == trouve) {
			if (valeur != NULL) fprintf(f, "%s=%s\r\n", cle, valeur);	/* no value: the key goes */
			continue;
		}
		fprintf(f, "%s\r\n", lignes[i]);
		if (i == fin - 1 && trouve < 0 && cle != NULL && valeur != NULL)
			fprintf(f, "%s=%s\r\n", cle, valeur);
	}
	if (debut < 0 && cle != NULL && valeur != NULL)
		fprintf(f, "[%s]\r\n%s=%s\r\n", section, cle, valeur);
	ok = fclose(f) == 0;
	free(p); free(texte); free(lignes);
	return ok;
}

/* -------------------------------------------------------- ShellExecute */

#define SE_ERR_FNF 2
#define ERROR_BAD_FORMAT 11
#define SE_ERR_NOASSOC 31

static int dans_path(const char *prog)
{
	const char *path = getenv("PATH");
	char *copie, *d, *tok;
	int ok = 0;
	if (path == NULL) return 0;
	copie = strdup(path);
	for (d = strtok_r(copie, ":", &tok); d && !ok; d = strtok_r(NULL, ":", &tok)) {
		char *f = joint(d, prog);
		ok = access(f, X_OK) == 0;
		free(f);
	}
	free(copie);
	return ok;
}

/* Starts the program (a .NET .exe with mono), or opens the file with the desktop's program
   (xdg-open); does not wait. Answers an error code when the program or xdg-open cannot start. */
static int lance(const char *verbe, const char *fichier, const char *params, const char *dossier)
{
	char *f, *d;
	struct stat st;
	int programme, existe, net, p[2], echec;
	char c;
	pid_t pid;

	if (fichier == NULL || *fichier == 0)
		return SE_ERR_FNF;
	if (verbe && *verbe && strcasecmp(verbe, "open") && strcasecmp(verbe, "explore") && strcasecmp(verbe, "edit"))
		return SE_ERR_NOASSOC;
	f = strstr(fichier, "://") || strncasecmp(fichier, "mailto:", 7) == 0 ? strdup(fichier) : chemin(fichier);
	d = chemin(dossier);
	existe = stat(f, &st) == 0;
	net = existe && S_ISREG(st.st_mode) && strlen(f) > 4 && strcasecmp(f + strlen(f) - 4, ".exe") == 0;
	programme = net || (existe ? (S_ISREG(st.st_mode) && access(f, X_OK) == 0) : (strchr(f, '/') == NULL && dans_path(f)));
	if (!existe && !programme && strchr(f, ':') == NULL) {
		free(f); free(d);
		return SE_ERR_FNF;
	}
	/* A failed exec writes to the pipe; a successful one closes it (close-on-exec). */
	if (pipe2(p, O_CLOEXEC) != 0) {
		free(f); free(d);
		return SE_ERR_FNF;
	}
	pid = fork();
	if (pid == 0) {
		/* The grandchild runs on its own, so nobody waits for it. */
		if (fork() != 0) _exit(0);
		setsid();
		dup2(p[1], 3);
		fcntl(3, F_SETFD, FD_CLOEXEC);
		closefrom(4);
		if (d && *d) { if (chdir(d) != 0) {} }
		if (programme && params && *params) {
			char *cmd = malloc(strlen(params) + 24);
			sprintf(cmd, net ? "exec mono \"$0\" %s" : "exec \"$0\" %s", params);
			execl("/bin/sh", "sh", "-c", cmd, f, (char *)NULL);
		}
		else if (net)
			execlp("mono", "mono", f, (char *)NULL);
		else if (programme)
			execlp(f, f, (char *)NULL);
		else
			execlp("xdg-open", "xdg-open", f, (char *)NULL);
		if (write(3, "!", 1) != 1) {}
		_exit(127);
	}
	close(p[1]);
	if (pid > 0) waitpid(pid, NULL, 0);
	echec = pid > 0 && read(p[0], &c, 1) > 0;
	close(p[0]);
	free(f); free(d);
	return pid <= 0 ? SE_ERR_FNF : echec ? (programme ? ERROR_BAD_FORMAT : SE_ERR_NOASSOC) : 42;
}

int ShellExecute(int hwnd, const char *operation, const char *fichier, const char *params, const char *dossier, int show)
{
	return lance(operation, fichier, params, dossier);
}

typedef struct {
	int cbSize;
	int fMask;
	void *hwnd;
	const char *lpVerb;
	const char *lpFile;
	const char *lpParameters;
	const char *lpDirectory;
	int nShow;
	void *hInstApp;
	void *lpIDList;
	const char *lpClass;
	void *hkeyClass;
	int dwHotKey;
	void *hIcon;
	void *hProcess;
} SHELLEXECUTEINFO;

BOOL ShellExecuteEx(SHELLEXECUTEINFO *si)
{
	int r = lance(si->lpVerb, si->lpFile, si->lpParameters, si->lpDirectory);
	si->hInstApp = (void *)(intptr_t)r;
	return r > 32;
}

/* ------------------------------------------------------ plain answers */

#define SHFMT_NOFORMAT 0xFFFFFFFD
#define ERROR_NO_NETWORK 1222

uint32_t SHFormatDrive(int hwnd, uint32_t drive, uint32_t fmtID, uint32_t options) { return SHFMT_NOFORMAT; }
void SHGetDesktopFolder(void **dossier) { }
int SetWindowTheme(void *hwnd, const uint16_t *app, const uint16_t *parts) { return 0; }
int SendMessage(void *hwnd, int msg, int wparam, int lparam) { return 0; }
BOOL PostMessageA(void *hwnd, int msg, int wparam, int lparam) { return FALSE; }
int GetScrollPos(void *hwnd, int bar) { return 0; }
void *CreatePopupMenu(void) { return NULL; }
int TrackPopupMenu(void *menu, int flags, int x, int y, int reserve, void *hwnd, void *rect) { return 0; }
int WNetConnectionDialog(void *hwnd, int type) { return -1; }		/* cancelled */
int WNetDisconnectDialog(void *hwnd, int type) { return -1; }
int WNetOpenEnum(int portee, int type, int usage, void *ressource, void **enumeration) { *enumeration = NULL; return ERROR_NO_NETWORK; }
