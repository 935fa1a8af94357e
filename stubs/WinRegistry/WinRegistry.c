/*
 * Stands in for the Windows registry entry points of advapi32 (RegOpenKey, RegCreateKeyA,
 * RegQueryValueEx, RegSetValueEx, RegCloseKey, RegDeleteKey) and the two protected-mode entry
 * points of ieframe (IEIsProtectedModeProcess, IEGetWriteableHKCU) that ZendaRen's WindowsApi
 * declares. A key is a folder under ~/.winregistry/<root>, a value a file in it holding its type
 * (4 bytes) and its data. Names are kept in lower case, as the registry ignores case.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <dirent.h>
#include <unistd.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define MAX_KEYS 256

static char *keys[MAX_KEYS];

static const char *RootName(uint32_t hKey)
{
    switch (hKey)
    {
        case 0x80000000u: return "hkey_classes_root";
        case 0x80000001u: return "hkey_current_user";
        case 0x80000002u: return "hkey_local_machine";
        case 0x80000003u: return "hkey_users";
        default: return NULL;
    }
}

/* The folder of an open or predefined key, or NULL for an unknown handle. */
static char *KeyFolder(uint32_t hKey)
{
    const char *root = RootName(hKey);
    if (root != NULL)
    {
        const char *home = getenv("HOME");
        char *folder = malloc(strlen(home ? home : ".") + strlen(root) + 16);
        sprintf(folder, "%s/.winregistry/%s", home ? home : ".", root);
        return folder;
    }
    if (hKey == 0 || hKey > MAX_KEYS || keys[hKey - 1] == NULL)
        return NULL;
    return strdup(keys[hKey - 1]);
}

/* UTF-16 as Mono hands over LPWStr strings, to lower-case UTF-8. */
static char *FromUtf16(const uint16_t *text)
{
    size_t length = 0;
    while (text != NULL && text[length] != 0)
        length++;
    char *result = malloc(length * 3 + 1), *out = result;
    for (size_t i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < length)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            *out++ = (char)(c >= 'A' && c <= 'Z' ? c + 32 : c);
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return result;
}

/* The folder of subKey below hKey: backslashes become folders. NULL for an unknown handle or a
 * name that would leave the key. */
static char *SubKeyFolder(uint32_t hKey, const char *subKey)
{
    char *folder = KeyFolder(hKey);
    if (folder == NULL || subKey == NULL)
        return folder;
    if (strstr(subKey, "..") != NULL || strchr(subKey, '/') != NULL)
    {
        free(folder);
        return NULL;
    }
    char *path = malloc(strlen(folder) + strlen(subKey) + 2), *out = path + strlen(folder);
    strcpy(path, folder);
    free(folder);
    for (const char *in = subKey; *in; in++)
    {
        if (*in == '\\')
        {
            if (out[-1] != '/')
                *out++ = '/';
        }
        else
        {
            if (in == subKey)
                *out++ = '/';
            *out++ = (*in >= 'A' && *in <= 'Z') ? *in + 32 : *in;
        }
    }
    while (out > path && out[-1] == '/')
        out--;
    *out = 0;
    return path;
}

static int IsFolder(const char *path)
{
    struct stat info;
    return stat(path, &info) == 0 && S_ISDIR(info.st_mode);
}

static int NewHandle(char *path, uint32_t *result)
{
    for (int i = 0; i < MAX_KEYS; i++)
    {
        if (keys[i] == NULL)
        {
            keys[i] = path;
            *result = (uint32_t)(i + 1);
            return ERROR_SUCCESS;
        }
    }
    free(path);
    return ERROR_ACCESS_DENIED;
}

/* The file of a value of an open key; the unnamed value is "@". */
static char *ValueFile(uint32_t hKey, const uint16_t *valueName)
{
    char *folder = KeyFolder(hKey);
    if (folder == NULL)
        return NULL;
    char *name = FromUtf16(valueName);
    if (strchr(name, '/') != NULL || strcmp(name, ".") == 0 || strcmp(name, "..") == 0)
    {
        free(folder);
        free(name);
        return NULL;
    }
    char *path = malloc(strlen(folder) + strlen(name) + 4);
    sprintf(path, "%s/=%s", folder, name[0] ? name : "@");
    free(folder);
    free(name);
    return path;
}

int RegOpenKey(uint32_t hKey, const uint16_t *lpSubKey, uint32_t *phkResult)
{
    char *subKey = FromUtf16(lpSubKey);
    char *path = SubKeyFolder(hKey, subKey);
    free(subKey);
    if (path == NULL)
        return ERROR_INVALID_HANDLE;
    if (!IsFolder(path))
    {
        free(path);
        return ERROR_FILE_NOT_FOUND;
    }
    return NewHandle(path, phkResult);
}

int RegCreateKeyA(uint32_t hKey, const char *lpSubKey, uint32_t *hkeyResult)
{
    char *path = SubKeyFolder(hKey, lpSubKey);
    if (path == NULL)
        return ERROR_INVALID_HANDLE;
    for (char *slash = strchr(path + 1, '/'); ; slash = strchr(slash + 1, '/'))
    {
        if (slash != NULL)
            *slash = 0;
        if (mkdir(path, 0700) != 0 && errno != EEXIST)
        {
            free(path);
            return ERROR_ACCESS_DENIED;
        }
        if (slash == NULL)
            break;
        *slash = '/';
    }
    return NewHandle(path, hkeyResult);
}

int RegSetValueEx(uint32_t hKey, const uint16_t *lpValueName, int reserved, int dwType, const uint8_t *lpData, int cbData)
{
    char *path = ValueFile(hKey, lpValueName);
    if (path == NULL)
        return ERROR_INVALID_HANDLE;
    FILE *file = fopen(path, "wb");
    free(path);
    if (file == NULL)
        return ERROR_ACCESS_DENIED;
    uint32_t type = (uint32_t)dwType;
    int written = fwrite(&type, sizeof type, 1, file) == 1 && (cbData <= 0 || fwrite(lpData, 1, cbData, file) == (size_t)cbData);
    return fclose(file) == 0 && written ? ERROR_SUCCESS : ERROR_ACCESS_DENIED;
}

int RegQueryValueEx(uint32_t hKey, const uint16_t *lpValueName, int reserved, uint32_t *lpType, uint8_t *lpData, int *lpcbData)
{
    char *path = ValueFile(hKey, lpValueName);
    if (path == NULL)
        return ERROR_INVALID_HANDLE;
    FILE *file = fopen(path, "rb");
    free(path);
    if (file == NULL)
        return ERROR_FILE_NOT_FOUND;
    uint32_t type = 0;
    fseek(file, 0, SEEK_END);
    long size = ftell(file) - (long)sizeof type;
    fseek(file, 0, SEEK_SET);
    if (size < 0 || fread(&type, sizeof type, 1, file) != 1)
    {
        fclose(file);
        return ERROR_FILE_NOT_FOUND;
    }
    int result = ERROR_SUCCESS;
    if (lpType != NULL)
        *lpType = type;
    if (lpData != NULL && lpcbData != NULL && *lpcbData < size)
        result = ERROR_MORE_DATA;
    else if (lpData != NULL && fread(lpData, 1, size, file) != (size_t)size)
        result = ERROR_ACCESS_DENIED;
    if (lpcbData != NULL)
        *lpcbData = (int)size;
    fclose(file);
    return result;
}

int RegCloseKey(uint32_t hKey)
{
    if (RootName(hKey) != NULL)
        return ERROR_SUCCESS;
    if (hKey == 0 || hKey > MAX_KEYS || keys[hKey - 1] == NULL)
        return ERROR_INVALID_HANDLE;
    free(keys[hKey - 1]);
    keys[hKey - 1] = NULL;
    return ERROR_SUCCESS;
}

/* Deletes a key and its values; like the registry, not a key that has subkeys. */
int RegDeleteKey(uint32_t hKey, const uint16_t *lpSubKey)
{
    char *subKey = FromUtf16(lpSubKey);
    char *path = subKey[0] ? SubKeyFolder(hKey, subKey) : NULL;
    free(subKey);
    if (path == NULL)
        return ERROR_INVALID_PARAMETER;
    DIR *dir = opendir(path);
    if (dir == NULL)
    {
        free(path);
        return ERROR_FILE_NOT_FOUND;
    }
    int result = ERROR_SUCCESS;
    struct dirent *entry;
    while ((entry = readdir(dir)) != NULL)
        if (entry->d_name[0] != '=' && strcmp(entry->d_name, ".") != 0 && strcmp(entry->d_name, "..") != 0)
            result = ERROR_ACCESS_DENIED;
    rewinddir(dir);
    while (result == ERROR_SUCCESS && (entry = readdir(dir)) != NULL)
    {
        if (entry->d_name[0] == '=')
        {
            char *file = malloc(strlen(path) + strlen(entry->d_name) + 2);
            sprintf(file, "%s/%s", path, entry->d_name);
            unlink(file);
            free(file);
        }
    }
    closedir(dir);
    if (result == ERROR_SUCCESS && rmdir(path) != 0)
        result = ERROR_ACCESS_DENIED;
    free(path);
    return result;
}

/* This process is never in Internet Explorer's protected mode. */
int IEIsProtectedModeProcess(int *pbResult)
{
    *pbResult = 0;
    return 0;
}

/* The part of HKEY_CURRENT_USER that a protected-mode process may write: Software\AppDataLow. */
int IEGetWriteableHKCU(uint32_t *phKey)
{
    return RegCreateKeyA(0x80000001u, "Software\\AppDataLow", phKey) == ERROR_SUCCESS ? 0 : (int)0x80004005;
}
