/*
 * Tag types and a span record for the editor tagging API. MagicTokenTag carries a token kind, and
 * MagicErrorTag fixes the kind to Error and adds a message. MagicTokenSpan stores a span, kind,
 * snapshot span and error text until AsTagSpan turns them into an ITagSpan. Non-empty error text
 * always yields an error tag.
 */
using System;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text;

namespace iBoltParser
{
    public class MagicTokenTag : ITag
    {
        public MagicLanguageTokens type { get; private set; }

        public MagicTokenTag(MagicLanguageTokens type)
        {
            this.type = type;
        }
    }

    public class MagicErrorTag : MagicTokenTag
    {
        public string message { get; private set; }
        public MagicErrorTag(string message) : base(MagicLanguageTokens.Error)
        {
            this.message = message;
        }
    }

    public struct MagicTokenSpan
    {
        private MagicLanguageTokens _tokenType;
        private Span _span;
        private SnapshotSpan _snapshot;
        private string _errorText;

        public MagicTokenSpan(Span span, MagicLanguageTokens type, ITextSnapshot textSnapShot)
        {
            _tokenType = type;
            _span = span;
            _snapshot = new SnapshotSpan(textSnapShot, span);
            _errorText = "";
        }

        /// <summary>
        /// With the default empty text the kind is Error, but AsTagSpan still builds a plain
        /// MagicTokenTag with no message.
        /// </summary>
        public MagicTokenSpan(Span span, ITextSnapshot textSnapShot, string errorText = "")
        {
            _tokenType = MagicLanguageTokens.Error;
            _span = span;
            _snapshot = new SnapshotSpan(textSnapShot, span);
            _errorText = errorText;
        }

        public MagicTokenSpan(Span span, MagicLanguageTokens type, ITextSnapshot textSnapShot, string errorText = "")
        {
            _tokenType = type;
            _span = span;
            _snapshot = new SnapshotSpan(textSnapShot, span);
            _errorText = errorText;
        }

        /// <summary>
        /// A default struct has null error text, which is not equal to "", so it yields a
        /// MagicErrorTag with a null message. When a kind is passed along with non-empty text, the
        /// given kind is replaced by Error.
        /// </summary>
        public ITagSpan<MagicTokenTag> AsTagSpan()
        {
            ITag tag;
            if (_errorText == "")
            {
                tag = new MagicTokenTag(_tokenType);
            }
            else
            {
                tag = new MagicErrorTag(_errorText);
            }

            ITagSpan<MagicTokenTag> tagSpan = new TagSpan<MagicTokenTag>(_snapshot, (MagicTokenTag)tag);
            return tagSpan;
        }
    }
}
