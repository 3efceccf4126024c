// Stand-in for the in-app purchase store (UnityEngine.Purchasing): no payment is taken. It always
// answers unpaid; only a test's own call to AnswerPaidForTest makes it answer paid.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool paid;

        public static void AnswerPaidForTest(bool value) => paid = value;

        public static bool Purchase(string productId)
        {
            Console.WriteLine("Store: purchase " + productId + (paid ? ": paid" : ": not paid"));
            return paid;
        }
    }
}
