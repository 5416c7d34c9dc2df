/*
 * A single shared list of quest log lines, kept in the order they were added.
 */
using System.Collections.Generic;

public class QuestLogSystem
{
    public static readonly QuestLogSystem Instance = new QuestLogSystem();

    public readonly List<string> Entries = new List<string>();

    public void AddEntry(string entry)
    {
        Entries.Add(entry);
    }
}
