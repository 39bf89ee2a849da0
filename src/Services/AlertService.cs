/*
 * Wraps the Acr.UserDialogs singleton to show three kinds of platform dialog: a plain alert, a
 * yes/no confirmation whose answer is returned, and an action sheet whose choices call back into
 * the caller.
 */
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;

namespace CountDown.Services
{
    public class AlertService: IAlertService
    {
        public async Task ShowMessage(string header, string message)
        {
            await UserDialogs.Instance.AlertAsync(new AlertConfig
            {
                Title = header,
                Message = message,
                OkText = "OK"
            });
        }

        /// <summary>
        /// Resolves to true when the user taps Yep and false on Nope.
        /// </summary>
        public async Task<bool> ShowAlertCancel(string header, string message)
        {
            var result = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Title = header,
                Message = message,
                OkText = "Yep",
                CancelText = "Nope"
            });

            return result;
        } 

        public void ShowImagePicker(Action takePicture, Action openCamRoll, Action stockImage)
        {
            var config = new ActionSheetConfig();
            config.Title = "Take Picture or Open Camera roll";
            config.Add("Take Picture", takePicture, null);
            config.Add("Open Camera Roll", openCamRoll, null);
            config.Add("Add Stock Image", stockImage, null);
            config.Cancel = new ActionSheetOption("Cancel");

            // Returns without waiting for a choice. The picked option's callback runs later, and
            // Cancel runs none.
            UserDialogs.Instance.ActionSheet(config);
        }
    }
}
