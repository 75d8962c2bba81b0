// Stand-in for the Fortumo carrier billing plug-in (outside code, not rebuilt): every payment answers not billed, through the payment broadcast.
using System;
using System.Collections.Generic;

namespace mp
{
    public enum MessageStatus { Pending, Billed, Failed }

    public class PaymentRequest
    {
        public string serviceId, appSecret, productName, displayString;
        public bool consumable;
    }

    public class PaymentResponse
    {
        public long messageId;
        public string serviceId;
        public MessageStatus billingStatus;
    }

    public static class MpUtils
    {
        // Every payment the game asked for, in order.
        public static readonly List<PaymentRequest> Payments = new List<PaymentRequest>();

        static string broadcastPermission;
        static long lastMessageId;
        static readonly Queue<long> broadcasts = new Queue<long>();
        static readonly Dictionary<long, PaymentResponse> responses = new Dictionary<long, PaymentResponse>();

        public static void SetLoggingEnabled(bool enabled) { }
        public static void EnablePaymentBroadcast(string permission) => broadcastPermission = permission;

        public static void MakePayment(PaymentRequest request)
        {
            Payments.Add(request);
            long id = ++lastMessageId;
            responses[id] = new PaymentResponse { messageId = id, serviceId = request.serviceId, billingStatus = MessageStatus.Failed };
            if (broadcastPermission != null) broadcasts.Enqueue(id);
        }

        // The id of the next payment result broadcast, or 0 when none is waiting.
        public static long PullBroadcastMessageId() => broadcasts.Count > 0 ? broadcasts.Dequeue() : 0;

        public static void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback)
        {
            responses.TryGetValue(messageId, out var response);
            callback(response);
        }
    }
}
