/*
 * Holds the id, description and format text of a console cheat, which are set once in the
 * constructor and then exposed read-only. Three subclasses pair that text with a delegate that
 * takes zero, one or two typed arguments. Callers use Invoke to run that delegate.
 */
using System;

public class CheatConsoleBase
{
    private string _cheatId;
    private string _cheatDescription;
    private string _cheatFormat;

    public string CheatId
    {
        get { return _cheatId; }
    }

    public string CheatDescription
    {
        get { return _cheatDescription; }
    }

    public string CheatFormat
    {
        get { return _cheatFormat; }
    }

    /// <summary>
    /// Values are stored as given, with no null or uniqueness check, because no setters exist and
    /// they cannot change afterwards.
    /// </summary>
    public CheatConsoleBase(string id, string description, string format)
    {
        _cheatId = id;
        _cheatDescription = description;
        _cheatFormat = format;
    }
}

public class CheatCommand : CheatConsoleBase
{
    private Action cheat;

    public CheatCommand(string id, string description, string format, Action action) : base(id, description, format)
    {
        cheat = action;
    }

    /// <summary>
    /// The stored action is called directly, so a null action passed to the constructor fails only
    /// when Invoke runs.
    /// </summary>
    public void Invoke()
    {
        cheat.Invoke();
    }
}

/// <summary>
/// Same pattern with one typed argument, so a caller must know T1 to reach this Invoke.
/// </summary>
public class CheatCommand<T1> : CheatConsoleBase
{
    private Action<T1> cheat;

    public CheatCommand(string id, string description, string format, Action<T1> action) : base(id, description, format)
    {
        cheat = action;
    }

    public void Invoke(T1 value)
    {
        cheat.Invoke(value);
    }
}

public class CheatCommand<T1, T2> : CheatConsoleBase
{
    private Action<T1, T2> cheat;

    public CheatCommand(string id, string description, string format, Action<T1, T2> action) : base(id, description,
        format)
    {
        cheat = action;
    }

    public void Invoke(T1 value, T2 value2)
    {
        cheat.Invoke(value, value2);
    }
}
