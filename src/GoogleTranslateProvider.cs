/*
 * Wraps a translation client behind the language manager's translator interface. Initialize must
 * run before TranslateAsync, because a null client throws inside the try and comes back as an
 * error result.
 */
using System;
using System.Threading.Tasks;
using PRINOLIO.Episerver.Labs.LanguageManager.GoogleTranslate;
using EPiServer.Labs.LanguageManager.Business.Providers;
using EPiServer.Labs.LanguageManager.Configuration;
using EPiServer.Labs.LanguageManager.Models;
using Google.Cloud.Translation.V2;

namespace PRINOLIO.Episerver.Labs.LanguageManager.GoogleTranslate
{
    public class GoogleTranslateProvider : IMachineTranslatorProvider
    {
        private ILanguageManagerConfig _languageManagerConfig;
        TranslationClient _translationClient;
        public GoogleTranslateProvider(ILanguageManagerConfig languageManagerConfig)
        {
            _languageManagerConfig = languageManagerConfig;
        }

        public string DisplayName
        {
            get
            {
                return "Google Translate";
            }
        }

        public bool Initialize(ITranslatorProviderConfig config)
        {
            // The key comes from the injected settings' active provider, not from the config
            // argument, and true is returned without contacting the service.
            _translationClient = TranslationClient.CreateFromApiKey(_languageManagerConfig.ActiveTranslatorProvider.SubscriptionKey);
            return true;
        }

        public async Task<TranslateTextResult> TranslateAsync(string inputText, string sourceLanguage, string targetLanguage)
        {
            var response = new TranslateTextResult()
            {
                IsSuccess = true,
                Text = ""
            };
            // Whitespace-only input such as "  " also skips the service call.
            if (string.IsNullOrWhiteSpace(inputText)) return response;

            try
            {
                // The library takes the target language before the source, the reverse of this
                // method's parameter order.
                var translationResult = await _translationClient.TranslateTextAsync(inputText, targetLanguage, sourceLanguage);
                response.Text = translationResult.TranslatedText;
                response.IsSuccess = true;
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                // Callers must check IsSuccess, since Text holds the error message on failure.
                response.Text = $"An unexpected error occurred: {ex.Message}";
            }
            return response;

        }
    }
}
