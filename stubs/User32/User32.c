/*
 * Stand-in for Windows' User32.dll PostMessage under Mono on Linux. Common declares
 *     [DllImport("User32.dll")] int PostMessage(IntPtr hWnd, int message, int wParam, int lParam)
 * (Gbl.cs); Mono looks for it as libUser32.dll.so beside the calling assembly. It queues the
 * message in Mono's own Windows Forms queue through the internal static
 * System.Windows.Forms.XplatUI.PostMessage(IntPtr, Msg, IntPtr, IntPtr), reached with Mono's
 * embedding API, whose symbols the mono executable exports. Returns nonzero when posted, as
 * Win32's PostMessage does.
 */
#include <stdint.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>

static MonoMethod *post;

int PostMessage(void *hWnd, int message, int wParam, int lParam)
{
    if (post == NULL)
    {
        MonoImage *image = mono_image_loaded("System.Windows.Forms");
        if (image == NULL) return 0;
        MonoClass *xplatui = mono_class_from_name(image, "System.Windows.Forms", "XplatUI");
        if (xplatui == NULL) return 0;
        post = mono_class_get_method_from_name(xplatui, "PostMessage", 4);
        if (post == NULL) return 0;
    }
    intptr_t wp = wParam, lp = lParam;
    void *args[4] = { &hWnd, &message, &wp, &lp };
    MonoObject *exc = NULL;
    MonoObject *ret = mono_runtime_invoke(post, NULL, args, &exc);
    if (exc != NULL || ret == NULL) return 0;
    return *(uint8_t *)mono_object_unbox(ret) ? 1 : 0;
}
