// Stand-in for the maker's argument guard (global Guard): throws when an argument is missing.
using System;

public static class Guard
{
    public static void ArgumentNotNull(object argumentValue, string argumentName)
    {
        if (argumentValue == null)
        {
            throw new ArgumentNullException(argumentName);
        }
    }

    public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
    {
        if (argumentValue == null)
        {
            throw new ArgumentNullException(argumentName);
        }

        if (argumentValue.Length == 0)
        {
            throw new ArgumentException("The string must not be empty.", argumentName);
        }
    }
}
