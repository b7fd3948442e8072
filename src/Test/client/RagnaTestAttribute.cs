/*
 * Method-only marker that TestsManager uses to choose which tests to run.
 */
using System;

namespace BriroTia.Tests
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RagnaTestAttribute : Attribute
	{
	}
}
