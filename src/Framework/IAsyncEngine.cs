/*
 * Contract for an engine that is started and ended; ISimpleLog extends it.
 */
namespace TorsaRen.Framework
{
    public interface IAsyncEngine
    {
        void Start();
        void End();
    }

    
}
