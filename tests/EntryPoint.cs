/*
 * Runs the xunit console runner in-process with the given arguments and returns its result as the
 * process exit code.
 */
using System;
using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace qgthreeNet
{
    static class EntryPoint
    {
        // 测试跑完后，xunit 在线程池里起一个等待前台线程的计时器；Mono 退出时若正赶上它起计时器会崩溃，所以先稍等
        static int Main(String[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Thread.Sleep(300);
            return result;
        }
    }
}
