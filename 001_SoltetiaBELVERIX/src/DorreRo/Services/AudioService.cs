/*
 * Gives callers one shared audio service, resolved from the Caliburn.Micro container on first read
 * and then cached in a static field.
 */
using System;
using Xamarin.Forms;
using Caliburn.Micro;
namespace Soltetia.BELVERIX.DorreRo.Services
{
    public static class AudioService
    {
        private static IAudioService _Instance= null;
        public static IAudioService Instance
        {
            get
            {
                if (_Instance == null)
                {
                    try
                    {
                        _Instance = IoC.Get<IAudioService>();
                    }
                    catch (Exception) { _Instance = null; }
                    // Resolution that throws or yields null ends here, so Instance never returns
                    // null and sounds simply are not played.
                    if (_Instance == null)
                        _Instance = new DummyAudioServiceImplementation();
                }
                return _Instance;
            }
        }
        
    }
}
