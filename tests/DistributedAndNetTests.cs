/*
 * Exercises the distributed and network helpers. It covers local and remote type conversion, by
 * registered pairs and through XML, and an interface proxy built over a plain class. It also
 * covers URL normalising, an HTTP POST against an in-process HttpListener, MD5 text hashing, and a
 * tree built from nested constant fields and their descriptions. The small classes at the top are
 * fixtures: paired types that differ in member types (int against long, List against array) or by
 * an extra member. Counter's call count shows that proxy calls reach the target instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using TorsaRen.Develop;
using TorsaRen.Extend.CodeAndSafe;
using TorsaRen.Extend.Net;
using TorsaRen.Framework.Distributed;
using TorsaRen.ObneVan.Framework;
using TorsaRen.ObneVan.Framework.DynamicProxy;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// Count is int here and long on the remote side, so conversion has to move the number between
    /// the two widths.
    /// </summary>
    public class LocalItem { public string Name { get; set; } public int Count { get; set; } }
    public class RemoteItem { public string Name { get; set; } public long Count { get; set; } }
    /// <summary>
    /// The local order keeps its items in a List and the remote order in an array, so converting an
    /// order must also carry the nested collection across.
    /// </summary>
    public class LocalOrder { public long Id { get; set; } public List<LocalItem> Items { get; set; } }
    public class RemoteOrder { public long Id { get; set; } public RemoteItem[] Items { get; set; } }

    /// <summary>
    /// Parcel pair with matching nested Kind enums. The remote class widens Weight to long and adds
    /// Extra, which has no local counterpart.
    /// </summary>
    public class LocalSide { public enum Kind { Small, Large } public class Parcel { public int Weight { get; set; } public string Note { get; set; } public Kind Kind { get; set; } } }
    public class RemoteSide { public enum Kind { Small, Large } public class Parcel { public long Weight { get; set; } public string Note { get; set; } public bool Extra { get; set; } public Kind Kind { get; set; } } }

    /// <summary>
    /// Proxy target. B increments Calls and A reads it, so the value A reports after a call through
    /// B shows the call reached this very instance.
    /// </summary>
    public class Counter
    {
        public int Calls;
        public string A { get { return "甲" + Calls; } }
        public string B(object a, object b, object c, object d, object e) { Calls++; return string.Concat(a, b, c, d, e); }
    }

    public class WSLocalRemoteTests
    {
        [Fact]
        public void SampleConvertsArrayToListKeepingNullSlots()
        {
            // The built-in sample turns an array into a list of two entries, and its null second
            // slot stays null.
            LRTestP2 result = WSLocalRemoteTest.Test();
            Assert.Equal(1234, result.P1);
            Assert.Equal("2345", result.P2.S2);
            Assert.Equal(2, result.P3.Count);
            Assert.Equal(3456, result.P3[0].S1);
            Assert.Null(result.P3[1]);
        }

        [Fact]
        public void RegisteredPairsConvertBothWaysAndInLists()
        {
            // Add returns the converter, so registrations can be chained.
            IWSLocalRemote convert = new WSLocalRemote().Add(typeof(LocalOrder), typeof(RemoteOrder));
            LocalOrder local = new LocalOrder { Id = 9, Items = new List<LocalItem> { new LocalItem { Name = "笔", Count = 2 }, new LocalItem { Name = "纸", Count = 5 } } };
            RemoteOrder remote = (RemoteOrder)convert.Convert(local);
            Assert.Equal(new long[] { 2, 5 }, remote.Items.Select(i => i.Count));
            LocalOrder back = (LocalOrder)convert.Convert(remote);
            Assert.Equal("纸", back.Items[1].Name);
            Assert.Null(convert.Convert(null));
            // Untyped Convert picks the pair by the object's runtime type. Null gives null, and
            // LocalItem was never added on its own, so it throws.
            Assert.Throws<Exception>(() => convert.Convert(new LocalItem()));

            LocalItem[] items = { new LocalItem { Name = "一", Count = 1 }, new LocalItem { Name = "二", Count = 2 } };
            // The generic forms take both types from their type arguments, so LocalItem converts
            // here although only the order pair was registered.
            Assert.Equal(new[] { "一", "二" }, convert.ToArray<LocalItem, RemoteItem>(items).Select(i => i.Name));
            Assert.Equal(2, convert.ToIList<LocalItem, RemoteItem>(items)[1].Count);
            Assert.Equal(1, convert.ToList<LocalItem, RemoteItem>(items)[0].Count);
            Assert.Null(convert.Convert<LocalItem, RemoteItem>(null));
            // The enum value crosses between the two separate nested Kind types.
            Assert.Equal(RemoteSide.Kind.Large, convert.Convert<LocalSide.Parcel, RemoteSide.Parcel>(new LocalSide.Parcel { Kind = LocalSide.Kind.Large }).Kind);
        }

        [Fact]
        public void XmlConversionBetweenAgreeingClasses()
        {
            // Conversion through XML: the int Weight 5 arrives as long 5, and the enum and the
            // text come through unchanged.
            RemoteSide.Parcel parcel = ExWS.WSConver<LocalSide.Parcel, RemoteSide.Parcel>(new LocalSide.Parcel { Weight = 5, Note = "五", Kind = LocalSide.Kind.Large });
            Assert.Equal(5, parcel.Weight);
            Assert.Equal(RemoteSide.Kind.Large, parcel.Kind);
            Assert.Equal("五", parcel.Note);
            // LRTestS1 and LRTestS2 do not agree as XML shapes, so the conversion throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => ExWS.WSConver<LRTestS1, LRTestS2>(new LRTestS1()));
            Assert.Null(ExWS.WSConver<LRTestS1, LRTestS2>(null));
        }
    }

    public class TypeTemplateTests
    {
        [Fact]
        public void ProxyForwardsEachInterfaceMember()
        {
            Counter target = new Counter();
            // Create builds a TInterface whose members forward to the given Counter.
            TInterface proxy = TypeTemplate.Create<TInterface, Counter>(target);
            // B concatenates its five arguments into "12345" and raises Calls to 1, which A then
            // shows as its suffix.
            Assert.Equal("12345", proxy.B(1, 2, 3, 4, 5));
            Assert.Equal("甲1", proxy.A);
            // LocalItem lacks the interface's members, so no proxy can be built and Create throws.
            Assert.Throws<Exception>(() => TypeTemplate.Create<TInterface, LocalItem>(new LocalItem()));
        }
    }

    public class NetTests
    {
        [Fact]
        public void UrlsArePathedAndRenamed()
        {
            // Surrounding spaces are trimmed and the doubled trailing slash folds into a single
            // closing slash. Empty input stays empty.
            Assert.Equal("http://h/app/", ExUrl.FormatPath(" http://h/app// "));
            Assert.Equal("", ExUrl.FormatPath(""));
            // The old URL's file name is kept and placed under the new base, which gains a slash.
            // With no old URL, only the base and its slash remain.
            Assert.Equal("http://new/app/Sc.asmx", ExUrl.UpdateWebServiceUrl("http://new/app", "http://old/x/Sc.asmx"));
            Assert.Equal("http://new/", ExUrl.UpdateWebServiceUrl("http://new", null));
            // The file name is dropped and the folder is kept with its slash. A bare file name has
            // no folder, so the result is empty.
            Assert.Equal("http://h/app/", ExUrl.GetServicePath("http://h/app/Sc.asmx"));
            Assert.Equal("", ExUrl.GetServicePath("sc.asmx"));
        }

        [Fact]
        public void PostSendsXmlAndReadsTheAnswer()
        {
            HttpListener listener = null;
            int port = 0;
            // Tries ports 18500 to 18599 in turn and keeps the first one the listener can start
            // on. A busy port throws HttpListenerException and the loop moves on.
            for (int p = 18500; listener == null && p < 18600; p++)
            {
                try
                {
                    listener = new HttpListener();
                    listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
                    listener.Start();
                    port = p;
                }
                catch (HttpListenerException)
                {
                    listener = null;
                }
            }
            // Serves exactly one request, echoing its content type and body with a fixed suffix so
            // the assertion can see what the POST sent.
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(context.Request.ContentType + "|" + body + "|收到");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            });
            server.Start();
            try
            {
                string result;
                // True means the exchange succeeded. The reply is decoded with the given Encoding
                // and returned through result.
                Assert.True(ExNet.HpptPOST("http://127.0.0.1:" + port + "/ws", 5000, "<a>请求</a>", "utf-8", Encoding.UTF8, null, out result));
                // The echoed content type shows that the POST sends text/xml.
                Assert.Equal("text/xml|<a>请求</a>|收到", result);
                // Waits for the one request to be answered before stopping the listener, so the
                // next two POSTs reach a closed port.
                server.Join();
                listener.Stop();
                // A failed call returns false but still fills result with non-empty text.
                Assert.False(ExNet.HpptPOST("http://127.0.0.1:" + port + "/ws", 2000, "<c/>", "utf-8", Encoding.UTF8, null, out result));
                Assert.False(string.IsNullOrEmpty(result));
                // An unknown body encoding name also gives false instead of an exception.
                Assert.False(ExNet.HpptPOST("http://127.0.0.1:" + port + "/ws", 2000, "<c/>", "no-such-encoding", Encoding.UTF8, null, out result));
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void Md5OfText()
        {
            // The digest comes back as 32 upper-case hex characters.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", ExSafe.GetMD5("abc"));
            Assert.Equal("A7BAC2239FCDCB3A067903D8077C4A07", ExSafe.GetMD5("中文"));
        }
    }

    /// <summary>
    /// Constant source for the tree. The class Description names the root, each const becomes a
    /// node, and the nested Admin class becomes a branch holding its own constant.
    /// </summary>
    [Description("权限")]
    public class Rights
    {
        [Description("查看")]
        public const int View = 1;
        [Description("修改")]
        public const int Edit = 2;
        public static class Admin
        {
            [Description("删除")]
            public const int Delete = 11;
        }
    }

    /// <summary>
    /// Its only constant is 0, which BuileConstTree rejects.
    /// </summary>
    public static class BadRights
    {
        public const int Zero = 0;
    }

    public class ConstTreeTests
    {
        [Fact]
        public void TreeOfConstantsWithSelectionAndDescriptions()
        {
            IDictionary<int, string> descriptions;
            // The out dictionary maps every constant value to its description across nested
            // classes, so 11 from Admin is found at the top level.
            ConstTreeNode tree = ConstTree.BuileConstTree(typeof(Rights), out descriptions);
            Assert.Equal("权限", tree.Description);
            // EachItem walks depth first in declaration order: View, Edit, the Admin branch, then
            // its Delete.
            Assert.Equal(new[] { "View", "Edit", "Admin", "Delete" }, tree.EachItem().Select(n => n.Name));
            Assert.Equal("删除", descriptions[11]);
            // Marks the nodes whose values are in the list. 0 matches no constant and is ignored,
            // so GetSelect gives 2 and 11.
            ConstTree.SetSelect(tree, new List<int> { 2, 11, 0 });
            Assert.Equal(new[] { 2, 11 }, ConstTree.GetSelect(tree));
            Assert.Equal("修改", ConstTree.GetDescription<Rights>(2));
            // A value with no matching constant falls back to its decimal text.
            Assert.Equal("17", ConstTree.GetDescription<Rights>(17));
            Assert.Throws<Exception>(() => ConstTree.BuileConstTree(typeof(BadRights)));
        }
    }
}
