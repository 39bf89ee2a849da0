/*
 * Runs the three-slide onboarding carousel and its single button. Position is the current slide,
 * and each change recomputes the button text. SkipCommand either advances Position or, on the last
 * slide, leaves onboarding through the Shell. Items must be set before Position changes, because
 * the last-slide check reads Items.Count.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using CountDown.Models;
using CountDown.Services;
using TinyMvvm;
using Xamarin.Forms;

namespace CountDown.ViewModels
{
    public class OnboardingViewModel : ViewModelBase
    {
        private ObservableCollection<OnboardingModel> items;
        private int position;
        private string skipButtonText;
        private ICommand skipCommand;

        IMixpanelService Mixpanel = DependencyService.Get<IMixpanelService>();

        public OnboardingViewModel()
        {
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Sets the text shown before any Position change; later changes use
            // UpdateSkipButtonText's wording.
            SetSkipButtonText("Next");

            InitializeOnBoarding();
        }

        void SetSkipButtonText(string skipButtonText)
        {
            SkipButtonText = skipButtonText;
        }

        void InitializeOnBoarding()
        {
            Items = new ObservableCollection<OnboardingModel>
            {
                new OnboardingModel
                {
                    Title = "Welcome to \n CountDown",
                    Content = "CountDown helps you remind what's important.",
                    ImageUrl = "LottieLogo1.json"
                },
                new OnboardingModel
                {
                    Title = "Important Events",
                    Content = "Don't forget and be prepared for important events.",
                    ImageUrl = "LottieLogo2.json"
                },
                new OnboardingModel
                {
                    Title = "Widgets",
                    Content = "Add widgets to your home screen.",
                    ImageUrl = "LottieLogo3.json"
                },
            };
        }

        /// <summary>
        /// Goes back with the Shell directly instead of the view model's Navigation.
        /// </summary>
        static async void ExitOnBoarding()
        {
            await Xamarin.Forms.Shell.Current.GoToAsync("..");
        }

        void MoveToNextPosition()
        {
            // Goes through the Position setter, so the button text updates too.
            Position++;
        }

        bool LastPositionReached()
        {
            // With 3 slides the last position is 2.
            return Position == Items.Count - 1;
        }

        public ObservableCollection<OnboardingModel> Items
        {
            get => items;
            set => Set(ref items, value);
        }

        public string SkipButtonText
        {
            get => skipButtonText;
            set => Set(ref skipButtonText, value);
        }

        public int Position
        {
            get => position;
            set
            {
                Set(ref position, value);
                // Runs on every set, so the button reads "GOT IT" on the last slide and "NEXT"
                // elsewhere.
                UpdateSkipButtonText();
            }
        }

        void UpdateSkipButtonText()
        {
            if (LastPositionReached())
            {
                SetSkipButtonText("GOT IT");
            }
            else
            {
                SetSkipButtonText("NEXT");
            }
        }

        public ICommand SkipCommand
        {
            get
            {
                return skipCommand ?? new TinyCommand(async () =>
                {
                    // On the last slide the button exits; otherwise it moves one slide forward.
                    // Each branch is tracked separately.
                    if (LastPositionReached())
                    {
                        Mixpanel.Track("Onboarding_Exit");
                        ExitOnBoarding();
                    }
                    else
                    {
                        Mixpanel.Track("Onboarding_NextSlide");
                        MoveToNextPosition();
                    }
                });
            }
        }

    }
}
