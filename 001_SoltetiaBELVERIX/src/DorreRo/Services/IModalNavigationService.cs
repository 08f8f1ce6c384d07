using Caliburn.Micro.Xamarin.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /// <summary>
    /// Interface to manage navigation of modal dialogs
    /// </summary>
    public interface IModalNavigationService : INavigationService
    {
        /// <summary>
        /// Pop a modal dialog offthe stack
        /// </summary>
        /// <param name="animated"></param>
        /// <returns></returns>
        Task GoBackModalAsync(bool animated = true);

        /// <summary>
        /// Push a modal ViewModel onto the stack
        /// </summary>
        /// <typeparam name="TViewModel"></typeparam>
        /// <param name="parameter"></param>
        /// <param name="animated"></param>
        /// <returns></returns>
        Task NavigateModalToViewModelAsync<TViewModel>(Object parameter=null, bool animated = true); 

        /// <summary>
        /// Display an alert on the current modal
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        Task DisplayAlert(string title, string message, string cancel);

        /// <summary>
        /// Display alert on the current modal
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="accept"></param>
        /// <param name="cancel"></param>
        /// <returns></returns>
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);

        /// <summary>
        /// Display an action sheet on the current modal
        /// </summary>
        /// <param name="title"></param>
        /// <param name="cancel"></param>
        /// <param name="destruction"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }
}
