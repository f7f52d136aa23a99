// Stand-in for the app store's billing service (in-app purchases): it shows no payment dialog and
// answers every purchase unpaid. Only a test's own call may make it answer paid.
using System;

public static class Billing
{
	/// <summary>Whether purchases are answered as paid: false unless a test sets it.</summary>
	public static bool answersPaid;

	/// <summary>Asks the store to buy a product; true when it was paid.</summary>
	public static bool Purchase(string productID)
	{
		Console.Error.WriteLine("billing: " + productID + (answersPaid ? " paid" : " not paid"));
		return answersPaid;
	}
}
