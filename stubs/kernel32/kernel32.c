/* Stands in for the two Windows kernel32.dll functions the wrapper calls (TWin32API): LoadLibrary on dlopen and
 * GetProcAddress on dlsym. Mono reaches it through the dllmap in ZenmeMex.Oracle.ConnectionPoolWrapper.dll.config. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

/* A Windows path (".\\ConnPoolLib.dll") with its backslashes turned into slashes; NULL when it cannot be loaded. */
void *LoadLibrary(const char *aFileName)
{
	if (aFileName == NULL)
		return NULL;
	char *path = strdup(aFileName);
	if (path == NULL)
		return NULL;
	for (char *c = path; *c; c++)
		if (*c == '\\')
			*c = '/';
	void *handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
	free(path);
	return handle;
}

void *GetProcAddress(void *aModule, const char *aProcName)
{
	if (aModule == NULL || aProcName == NULL)
		return NULL;
	return dlsym(aModule, aProcName);
}
