/*
 * Plain data holder for one onboarding page's title, text and image.
 */
namespace CountDown.Models
{
    public class OnboardingModel
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string ImageUrl { get; set; }
    }
}
