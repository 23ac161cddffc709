namespace solroFen.Studio.Core.Shell.Options;

/// <summary>
/// One page of the options window: its id, title, position and the type of its form.
/// </summary>
public record OptionsRegistration(string Id, string Title, int Priority, Type FormType);
