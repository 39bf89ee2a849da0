/*
 * Dialog contract: a message, a question answered as a bool, and a choice that runs one of three
 * actions.
 */
using System;
using System.Threading.Tasks;

namespace CountDown.Services
{
    public interface IAlertService
    {
        Task ShowMessage(string header, string message);
        Task<bool> ShowAlertCancel(string header, string message);
        void ShowImagePicker(Action takePicture, Action openCamRoll, Action stockImage);
    }
}
