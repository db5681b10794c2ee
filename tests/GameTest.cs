using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, drives it with the example's commands and reads what it prints.</summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Host.Start();
	}

	protected string Output => output.ToString();

	protected static void Run(params string[] commands) => Array.ForEach(commands, Host.Run);

	protected static T One<T>() => Engine.Live<T>()[0];
}
