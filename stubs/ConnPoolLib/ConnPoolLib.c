/* Stands in for the native connection-pool library ConnPoolLib.dll: exports SetLogDest, Execute and SetMainHandle, and
 * hands each Execute to the managed stand-in (ConnPoolLib.StandIn.dll beside this file,
 * ConnPoolLib.StandIn.ConnectionPool.Execute) in the same Mono process, through Mono's embedding API. The mono
 * binary exports that API, so the functions are looked up with dlsym and nothing is linked but libdl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void *(*get_domain_fn)(void);
typedef void *(*thread_attach_fn)(void *domain);
typedef void *(*assembly_open_fn)(void *domain, const char *name);
typedef void *(*get_image_fn)(void *assembly);
typedef void *(*class_from_name_fn)(void *image, const char *name_space, const char *name);
typedef void *(*method_from_name_fn)(void *klass, const char *name, int param_count);
typedef void *(*runtime_invoke_fn)(void *method, void *obj, void **params, void **exc);
typedef void *(*object_unbox_fn)(void *obj);
typedef void (*print_exception_fn)(void *exc);
typedef void *(*enter_gc_unsafe_fn)(void **stackdata);
typedef void (*exit_gc_unsafe_fn)(void *cookie, void **stackdata);

static char standin_path[PATH_MAX + 32];
static void *cached_domain;
static void *cached_method;
static int log_dest;
static void *main_handle;

/* Mono's embedding API, looked up once when this library is loaded. */
static get_domain_fn domain_get;
static get_domain_fn root_domain;
static thread_attach_fn thread_attach;
static assembly_open_fn assembly_open;
static get_image_fn get_image;
static class_from_name_fn class_from_name;
static method_from_name_fn method_from_name;
static runtime_invoke_fn runtime_invoke;
static object_unbox_fn object_unbox;
static print_exception_fn print_exception;
static enter_gc_unsafe_fn enter_gc_unsafe;
static exit_gc_unsafe_fn exit_gc_unsafe;

static void *mono(const char *name)
{
	void *function = dlsym(RTLD_DEFAULT, name);
	if (function == NULL)
		fprintf(stderr, "ConnPoolLib: %s is not exported by this process\n", name);
	return function;
}

/* The managed assembly's path, found from where this library was loaded (while the current directory is still the
 * one the load was relative to), and the embedding API's functions. */
__attribute__((constructor)) static void find_standin(void)
{
	domain_get = (get_domain_fn)mono("mono_domain_get");
	root_domain = (get_domain_fn)mono("mono_get_root_domain");
	thread_attach = (thread_attach_fn)mono("mono_thread_attach");
	assembly_open = (assembly_open_fn)mono("mono_domain_assembly_open");
	get_image = (get_image_fn)mono("mono_assembly_get_image");
	class_from_name = (class_from_name_fn)mono("mono_class_from_name");
	method_from_name = (method_from_name_fn)mono("mono_class_get_method_from_name");
	runtime_invoke = (runtime_invoke_fn)mono("mono_runtime_invoke");
	object_unbox = (object_unbox_fn)mono("mono_object_unbox");
	print_exception = (print_exception_fn)mono("mono_print_unhandled_exception");
	enter_gc_unsafe = (enter_gc_unsafe_fn)mono("mono_threads_enter_gc_unsafe_region");
	exit_gc_unsafe = (exit_gc_unsafe_fn)mono("mono_threads_exit_gc_unsafe_region");

	Dl_info info;
	char library[PATH_MAX];
	if (dladdr((void *)&find_standin, &info) == 0 || info.dli_fname == NULL || realpath(info.dli_fname, library) == NULL)
		return;
	char *slash = strrchr(library, '/');
	if (slash != NULL)
		*slash = '\0';
	snprintf(standin_path, sizeof standin_path, "%s/ConnPoolLib.StandIn.dll", library);
}

void SetLogDest(int aFileNumber)
{
	log_dest = aFileNumber;
}

void SetMainHandle(void *aHandle)
{
	main_handle = aHandle;
}

static int call_standin(int aFileNumber)
{
	/* The caller's application domain (a test runner may use one of its own), else the root domain. */
	void *domain = domain_get();
	if (domain == NULL)
		domain = root_domain();
	thread_attach(domain);

	if (domain != cached_domain || cached_method == NULL)
	{
		void *assembly = assembly_open(domain, standin_path);
		void *image = assembly ? get_image(assembly) : NULL;
		void *klass = image ? class_from_name(image, "ConnPoolLib.StandIn", "ConnectionPool") : NULL;
		void *method = klass ? method_from_name(klass, "Execute", 1) : NULL;
		if (method == NULL)
		{
			fprintf(stderr, "ConnPoolLib: cannot find ConnPoolLib.StandIn.ConnectionPool.Execute in %s\n", standin_path);
			return 0;
		}
		cached_domain = domain;
		cached_method = method;
	}

	void *args[1] = { &aFileNumber };
	void *exception = NULL;
	void *result = runtime_invoke(cached_method, NULL, args, &exception);
	if (exception != NULL || result == NULL)
	{
		if (exception != NULL && print_exception)
			print_exception(exception);
		return 0;
	}
	return *(int *)object_unbox(result);
}

/* Returns the number of the reply file the stand-in wrote, or 0 when it could not be called. A P/Invoke leaves the
 * thread in Mono's GC-safe state, so the runtime is entered GC-unsafe for the call and left before returning. */
int Execute(int aFileNumber)
{
	if (!domain_get || !root_domain || !thread_attach || !assembly_open || !get_image || !class_from_name
		|| !method_from_name || !runtime_invoke || !object_unbox || !enter_gc_unsafe || !exit_gc_unsafe
		|| !standin_path[0])
		return 0;

	void *stackdata;
	void *cookie = enter_gc_unsafe(&stackdata);
	int reply = call_standin(aFileNumber);
	exit_gc_unsafe(cookie, &stackdata);
	return reply;
}
