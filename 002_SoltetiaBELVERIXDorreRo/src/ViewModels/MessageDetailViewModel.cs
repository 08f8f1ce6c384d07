/*
 * Shows a stored message file as readable JSON. Init receives the FileInfo, and activation reads
 * the file and stores the text for binding in JsonContent.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class MessageDetailViewModel : ViewModelBase
    {
        FileInfo _Parameter;

        public FileInfo Parameter
        {
            get => _Parameter;
            protected set
            {
                _Parameter = value;
                RaisePropertyChanged("Parameter");
            }
        }

        public string JsonContent { get; set; }

        public MessageDetailViewModel(ITBRSScannerService scannerService)
        : base(scannerService)
        {
        }

        public override void Init(object initData)
        {
            // Anything other than a FileInfo becomes null here. Activation then fails on FullName,
            // and the exception message is shown instead.
            Parameter = initData as FileInfo;
        }

        protected override Task OnActivateAsync()
        {
            try
            {
                var s = File.ReadAllText(Parameter.FullName);
                // Deserializing as BELVERIXBagData and serializing again pretty-prints the
                // content. Only members known to that type remain, and malformed JSON throws into
                // the catch.
                var msg = JsonConvert.DeserializeObject<BELVERIXBagData>(s);
                // When deserialization yields null, as it does for the literal null, the raw file
                // text is shown unchanged.
                JsonContent = (msg != null) ? JsonConvert.SerializeObject(msg, Formatting.Indented) : s;
                RaisePropertyChanged("JsonContent");
            }
            catch (Exception e)
            {
                // A read or parse error is shown in place of the content, so the page never stays
                // empty without a reason.
                JsonContent = e.Message;
                RaisePropertyChanged("JsonContent");
            }
            return Task.CompletedTask;
        }


    }
}
