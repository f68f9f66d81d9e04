// The mailbox.
// The game's protobuf messages, in the protobuf-csharp-port shape their callers use.
// Each message declares its fields once, in its table (number, .proto name, kind); its properties and its
// builder's methods are one-liners over the bases in stubs/ProtocolBuffers, naming a field by its position.
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Sniper.ProtoBuf
{
    public sealed class CCMailItem : GeneratedMessage<CCMailItem, CCMailItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "type"), Field.Int64(2, "mail_id"), Field.String(3, "subject"), Field.String(4, "content"),
            Field.Message<CCItem>(5, "attachment").Repeated(), Field.String(6, "sender_id"),
            Field.String(7, "sender_name"), Field.Int64(8, "valid_et"), Field.Int32(9, "delete_type"),
            Field.Int32(10, "state"));
        public CCMailItem() : base(Fields) { }

        public int Type { get { return Get<int>(0); } } public bool HasType { get { return Has(0); } }
        public long MailId { get { return Get<long>(1); } }
        public string Subject { get { return Get<string>(2); } }
        public string Content { get { return Get<string>(3); } }
        public IList<CCItem> AttachmentList { get { return GetList<CCItem>(4); } } public int AttachmentCount { get { return GetCount(4); } }
        public string SenderId { get { return Get<string>(5); } }
        public string SenderName { get { return Get<string>(6); } }
        public long ValidEt { get { return Get<long>(7); } }
        public int DeleteType { get { return Get<int>(8); } }
        public int State { get { return Get<int>(9); } } public bool HasState { get { return Has(9); } }

        public sealed class Builder : GeneratedBuilder<CCMailItem, Builder>
        {
            public Builder SetType(int value) { return Set(0, value); }
            public Builder SetMailId(long value) { return Set(1, value); }
            public Builder SetSubject(string value) { return Set(2, value); }
            public Builder SetContent(string value) { return Set(3, value); }
            public Builder AddRangeAttachment(IEnumerable<CCItem> values) { return AddRange(4, values); }
            public Builder SetSenderId(string value) { return Set(5, value); }
            public Builder SetSenderName(string value) { return Set(6, value); }
            public Builder SetValidEt(long value) { return Set(7, value); }
            public Builder SetDeleteType(int value) { return Set(8, value); }
            public Builder SetState(int value) { return Set(9, value); }
        }
    }

    public sealed class CCExMailItem : GeneratedMessage<CCExMailItem, CCExMailItem.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Message<CCMailItem>(1, "item"), Field.Message<CCBaseData>(2, "sender_base_data"));
        public CCExMailItem() : base(Fields) { }

        public CCMailItem Item { get { return Get<CCMailItem>(0); } } public bool HasItem { get { return Has(0); } }
        public CCBaseData SenderBaseData { get { return Get<CCBaseData>(1); } } public bool HasSenderBaseData { get { return Has(1); } }

        public sealed class Builder : GeneratedBuilder<CCExMailItem, Builder>
        {
            public Builder SetItem(CCMailItem value) { return Set(0, value); }
            public Builder SetSenderBaseData(CCBaseData value) { return Set(1, value); }
        }
    }

    public sealed class CCGetMailsRequest : GeneratedMessage<CCGetMailsRequest, CCGetMailsRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"));
        public CCGetMailsRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }

        public sealed class Builder : GeneratedBuilder<CCGetMailsRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
        }
    }

    public sealed class CCGetMailsResponse : GeneratedMessage<CCGetMailsResponse, CCGetMailsResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Bool(2, "server_push"), Field.Message<CCExMailItem>(3, "mails").Repeated());
        public CCGetMailsResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public bool ServerPush { get { return Get<bool>(1); } }
        public IList<CCExMailItem> MailsList { get { return GetList<CCExMailItem>(2); } } public int MailsCount { get { return GetCount(2); } }
        public CCExMailItem GetMails(int index) { return GetAt<CCExMailItem>(2, index); }

        public sealed class Builder : GeneratedBuilder<CCGetMailsResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetServerPush(bool value) { return Set(1, value); }
            public Builder AddRangeMails(IEnumerable<CCExMailItem> values) { return AddRange(2, values); }
        }
    }

    public sealed class CCHandleMailsRequest : GeneratedMessage<CCHandleMailsRequest, CCHandleMailsRequest.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.String(1, "id"), Field.Int32(2, "handle_type"), Field.Int32(3, "mail_type"),
            Field.Int64(4, "mail_ids").Repeated());
        public CCHandleMailsRequest() : base(Fields) { }

        public string Id { get { return Get<string>(0); } } public bool HasId { get { return Has(0); } }
        public int HandleType { get { return Get<int>(1); } }
        public int MailType { get { return Get<int>(2); } }
        public IList<long> MailIdsList { get { return GetList<long>(3); } } public int MailIdsCount { get { return GetCount(3); } }

        public sealed class Builder : GeneratedBuilder<CCHandleMailsRequest, Builder>
        {
            public Builder SetId(string value) { return Set(0, value); }
            public Builder SetHandleType(int value) { return Set(1, value); }
            public Builder SetMailType(int value) { return Set(2, value); }
            public Builder AddMailIds(long value) { return Add(3, value); }
        }
    }

    public sealed class CCHandleMailsResponse : GeneratedMessage<CCHandleMailsResponse, CCHandleMailsResponse.Builder>
    {
        static readonly FieldTable Fields = new FieldTable(
            Field.Int32(1, "result"), Field.Int32(2, "handle_type"), Field.Int64(3, "mail_ids").Repeated(),
            Field.Message<CCRewardItem>(4, "ritems").Repeated(), Field.Message<CCUserData>(5, "user_data"));
        public CCHandleMailsResponse() : base(Fields) { }

        public int Result { get { return Get<int>(0); } }
        public int HandleType { get { return Get<int>(1); } }
        public IList<long> MailIdsList { get { return GetList<long>(2); } } public int MailIdsCount { get { return GetCount(2); } }
        public IList<CCRewardItem> RitemsList { get { return GetList<CCRewardItem>(3); } } public int RitemsCount { get { return GetCount(3); } }
        public CCUserData UserData { get { return Get<CCUserData>(4); } } public bool HasUserData { get { return Has(4); } }

        public sealed class Builder : GeneratedBuilder<CCHandleMailsResponse, Builder>
        {
            public Builder SetResult(int value) { return Set(0, value); }
            public Builder SetHandleType(int value) { return Set(1, value); }
            public Builder AddMailIds(long value) { return Add(2, value); }
            public Builder AddRitems(CCRewardItem value) { return Add(3, value); } public Builder AddRangeRitems(IEnumerable<CCRewardItem> values) { return AddRange(3, values); }
            public Builder SetUserData(CCUserData value) { return Set(4, value); }
        }
    }
}
