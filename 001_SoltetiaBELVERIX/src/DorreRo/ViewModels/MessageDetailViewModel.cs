/*
 * Shows the content of a file passed in as Parameter. On activation it reads the file's text,
 * tries to parse it as BELVERIXBagData, and puts either indented JSON, the raw text, or an error
 * message into JsonContent. Each outcome is followed by a change notification.
 */
using Newtonsoft.Json;
using PCLStorage;
using System;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class MessageDetailViewModel : ViewModelBase
    {
        IFile _Parameter;
        public IFile Parameter
        {
            get
            {
                return _Parameter;
            }

            // If Parameter is still null when OnActivate runs, the read throws and the exception
            // message is shown instead.
            protected set
            {
                _Parameter = value;
                NotifyOfPropertyChange(() => Parameter);
            }
        }

        public string JsonContent { get; set; }

        public MessageDetailViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) : base(navigationService, scannerService)
        {

        }

        /// <summary>
        /// Because this is async void, a failure to read or parse inside the try becomes the
        /// JsonContent text rather than escaping to the caller.
        /// </summary>
        protected override async void OnActivate()
        {
            base.OnActivate();
            try
            {
                var txt = await Parameter.ReadAllTextAsync();
                BELVERIXBagData belverixData = JsonConvert.DeserializeObject<BELVERIXBagData>(txt);
                // Re-serializing keeps only what BELVERIXBagData maps; when parsing yields null, the
                // raw text is shown.
                JsonContent = belverixData != null ? JsonConvert.SerializeObject(belverixData, Formatting.Indented) : txt;
                NotifyOfPropertyChange(() => JsonContent);
            }
            catch (Exception e)
            {
                JsonContent = e.Message;
                NotifyOfPropertyChange(() => JsonContent);
            }
        }
    }
}
