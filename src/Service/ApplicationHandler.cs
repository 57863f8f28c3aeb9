/*
 * Groups one application's service workers under string ids and starts or stops them together or
 * singly; the update actor stops them all through CloseServices.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ValnoRen.Update.Agent.Service
{
    public interface IAplicationHandler
    {
        Task CloseServices();
        void AddService(IServiceWorker serviceWorker,string uniqueId);
      
        void StartService(string serviceId);
    }
    public class ApplicationHandler : IAplicationHandler
    {
        /// <summary>
        /// Keys come from AddService; Dictionary.Add throws ArgumentException on a duplicate id.
        /// </summary>
        public Dictionary<string,IServiceWorker>  ServicesWorkers { get; set; }=new Dictionary<string, IServiceWorker>();
        public string AplicationPath { get; set; }
        public string  Launcher { get; set; }
        public string Version { get; set; }

        public async Task CloseServices()
        {
            foreach (var worker in ServicesWorkers)
            {
               // Workers stop one after another, each awaited until its process exits.
               await worker.Value.Stop();
            }
           
        }

        public void StartServices()
        {
            foreach (var worker in ServicesWorkers)
            {
                 worker.Value.Start();
            }
        }

        public void AddService(IServiceWorker serviceWorker, string uniqueId)
        {
            ServicesWorkers.Add(uniqueId, serviceWorker);
             
        }

        public void StartService(string serviceId)
        {
             // Throws KeyNotFoundException for an unknown id.
             ServicesWorkers[serviceId].Start();
        }
    }
}
