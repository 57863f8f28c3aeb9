using System;
using System.Diagnostics;
using System.Threading.Tasks;
namespace ValnoRen.Update.Agent.Service
{
    /// <summary>
    /// One managed process. UniqueId matches its key in ApplicationHandler.
    /// </summary>
    public interface IServiceWorker
    {
        public string ProcessName { get;}
        public string Path { get;}
        public bool Running { get;  }
        public bool IsRunnin { get;  }
        public string UniqueId { get; set; }

         event EventHandler<ServiceClosed> OnExit;
        /// <summary>
        /// Returns whether the process started.
        /// </summary>
        bool Start();
        Task Stop();
    }
    public partial class ServiceWorker : IServiceWorker
    {
        public string ProcessName { get;  }
        public string Path { get;  }
        public bool Running { get;  }
        public ProcessWindowStyle WindowStyle { get;  }
        /// <summary>
        /// Set by the update validator so the process comes back after it closes.
        /// </summary>
        public bool RestartInClose { get;  set;}
        public bool IsRunnin { get;}
        public int NonResponsiveInterval { get;set;}
        public bool Responding { get; }
        public bool UseShell { get; set; }
        public string UniqueId { get; set; }
        public string Extension { get;  }
        /// <summary>
        /// Raised with the service name and id when the process exits.
        /// </summary>
        public event EventHandler<ServiceClosed> OnExit;
    }

     public class ServiceClosed
    {
        public string Service { get; set; }
        public string UniqueId { get;  set; }

    }



}
