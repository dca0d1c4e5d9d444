/*
 * Returns the locale key for a given text.
 */
namespace Rambo;

public interface ICheatLocaleProvider
{
    string GetLocaleKey(string textText);
}
