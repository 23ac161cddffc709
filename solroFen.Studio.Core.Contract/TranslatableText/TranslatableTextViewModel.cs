using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Contract.TranslatableText
{
	/// <summary>
	/// A text that is also the key of translations: it shows the translation of the key in every
	/// language of the solution, and writes edited values back through the translation manager.
	/// </summary>
	public class TranslatableTextViewModel : ObservableObject
	{
		private readonly Solution? _solution;
		private readonly ITranslationManager _translationManager;
		private string _text = string.Empty;
		private bool _canTranslate = true;

		public TranslatableTextViewModel(Solution? solution, ITranslationManager translationManager)
		{
			_solution = solution;
			_translationManager = translationManager;
		}

		/// <summary>
		/// Gets or sets the text, which is the key of its translations.
		/// </summary>
		public string Text
		{
			get => _text;
			set
			{
				if (SetProperty(ref _text, value ?? string.Empty))
				{
					RaisePropertyChanged(nameof(Translations));
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the translations can be edited.
		/// </summary>
		public bool CanTranslate
		{
			get => _canTranslate;
			set => SetProperty(ref _canTranslate, value);
		}

		/// <summary>
		/// Gets one entry per language of the solution, for the current text.
		/// </summary>
		public IEnumerable<TranslationViewModel> Translations =>
			_solution?.Languages.Select(language => new TranslationViewModel(this, language)).ToList() ?? [];

		/// <summary>
		/// The translation of the text in one language.
		/// </summary>
		public class TranslationViewModel : ObservableObject
		{
			private readonly TranslatableTextViewModel _owner;

			internal TranslationViewModel(TranslatableTextViewModel owner, Language language)
			{
				_owner = owner;
				Language = language;
			}

			public Language Language { get; }

			/// <summary>
			/// Gets or sets the translated value; setting a value for a language without a
			/// translation of the text creates one.
			/// </summary>
			public string? Value
			{
				get => Find()?.Value;
				set
				{
					if (!_owner.CanTranslate || string.IsNullOrEmpty(_owner.Text))
					{
						return;
					}

					var translation = Find();
					if (translation is null)
					{
						_owner._translationManager.CreateTranslation(Language, _owner.Text, value);
					}
					else
					{
						_owner._translationManager.UpdateValue(translation, value);
					}

					RaisePropertyChanged();
				}
			}

			private Translation? Find() => Language.Translations.FirstOrDefault(t => t.Key == _owner.Text);
		}
	}
}
