using System;

/// <summary>
/// Data of the character shown.
/// </summary>
[Serializable]
public class CharaData
{
}
