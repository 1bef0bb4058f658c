// Stand-in for Easy Mobile (EasyMobile): the runtime's one-time initialization.
namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        public static bool IsInitialized() => initialized;

        public static void Init() { initialized = true; }
    }
}
