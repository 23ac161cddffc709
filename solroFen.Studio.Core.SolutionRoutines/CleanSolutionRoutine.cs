/*
 * Removes translations whose key repeats within the same language and saves the solution only when
 * something was removed. Each removal is logged through RemoveDuplicateTranslation.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class CleanSolutionRoutine : ISolutionCleaner
{
    private readonly ISolutionRepository _solutionRepository;
    private readonly ILogger _logger;

    public CleanSolutionRoutine(ISolutionRepository solutionRepository, ILogger logger)
    {
        this._solutionRepository = solutionRepository;
        this._logger = logger;
    }

    public void CleanSolution(Solution solution)
    {
        if (RemoveDuplicateTranslations(solution))
            this._solutionRepository.SaveSolution(solution);
    }

    private bool RemoveDuplicateTranslations(Solution solution)
    {
        bool hasDuplicates = false;

        foreach (Language language in solution.Languages)
        {
            // Keys are tracked per language, so the same key in two languages is not a duplicate.
            List<string> foundKeys = [];
            List<Translation> remove = [];

            foreach (Translation translation in language.Translations)
            {
                // The first translation with a key is kept and later ones are marked; for keys A,
                // B, A only the third is removed.
                if (foundKeys.Contains(translation.Key))
                {
                    remove.Add(translation);
                }
                else
                {
                    foundKeys.Add(translation.Key);
                }
            }

            // Removal happens after the loop, so the translations being enumerated are not changed
            // during enumeration.
            remove.ForEach(this.RemoveDuplicateTranslation);
            // The flag accumulates with |=, so one language with duplicates is enough to trigger
            // the save.
            hasDuplicates |= remove.Count != 0;
        }

        return hasDuplicates;
    }

    private void RemoveDuplicateTranslation(Translation translation)
    {
        translation.Language.Translations.Remove(translation);
        this._logger.Log($"Removed duplicate translation '{translation.Key}' from language '{translation.Language}'.");
    }
}
