/*
 * Wraps one executable as a restartable service. Start launches Path/ProcessName+Extension with
 * exit events on, and Stop kills it and waits for exit. The Exited handler raises OnExit and, when
 * RestartInClose is set, launches it again. The last started process is kept in a field that
 * Running reads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
namespace ValnoRen.Update.Agent.Service
{
    public interface IServiceWorker
    {
        public string ProcessName { get;}
        public string Path { get;}
        public bool Running { get;  }
        public bool IsRunnin { get;  }
        public string UniqueId { get; set; }

         event EventHandler<ServiceClosed> OnExit;
        bool Start();
        Task Stop();
    }
    public partial class ServiceWorker : IServiceWorker
    {
        /// <summary>
        /// Set only after a successful start; while null, Running is false and Stop does nothing.
        /// </summary>
        private Process _process;

        public ServiceWorker(string path, string processName, string extension, ProcessWindowStyle windowStyle)
        {
            Path = path;
            ProcessName = processName;
            Extension = extension;
            WindowStyle = windowStyle;
        }

        public string ProcessName { get;  }
        public string Path { get;  }
        public bool Running => _process != null && !_process.HasExited;
        public ProcessWindowStyle WindowStyle { get;  }
        public bool RestartInClose { get;  set;}
        public bool IsRunnin => Running;
        public int NonResponsiveInterval { get;set;}
        public bool Responding { get; }
        public bool UseShell { get; set; }
        public string UniqueId { get; set; }
        public string Extension { get;  }
        public event EventHandler<ServiceClosed> OnExit;

        /// <summary>
        /// Returns false, without throwing, when the file can't be started.
        /// </summary>
        public bool Start()
        {
            // With Path dir, ProcessName App and Extension .exe, the file started is dir/App.exe.
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(System.IO.Path.Combine(Path, ProcessName + Extension))
                {
                    UseShellExecute = UseShell,
                    WindowStyle = WindowStyle
                },
                EnableRaisingEvents = true
            };
            // Attached before starting so an immediate exit still raises it; without
            // EnableRaisingEvents, Exited never fires.
            process.Exited += Exited;
            try
            {
                if (!process.Start())
                    return false;
            }
            catch (Win32Exception)
            {
                return false;
            }
            _process = process;
            return true;
        }

        /// <summary>
        /// Ends the process and completes once it has exited; completes at once when none runs.
        /// </summary>
        public async Task Stop()
        {
            if (!Running)
                return;
            // The kill triggers Exited, so with RestartInClose set the process launches again
            // after Stop.
            _process.Kill();
            await _process.WaitForExitAsync();
        }

        private void Exited(object sender, EventArgs e)
        {
            OnExit?.Invoke(this, new ServiceClosed { Service = ProcessName, UniqueId = UniqueId });
            // Start replaces _process only on success; its result is ignored, so a failed relaunch
            // leaves the exited process in the field.
            if (RestartInClose)
                Start();
        }
    }

     public class ServiceClosed
    {
        public string Service { get; set; }
        public string UniqueId { get;  set; }

    }



}
