/*
 * Stands in for an editor text buffer so the Parser can run in a console. The buffer holds one
 * immutable snapshot of a string and swaps in a new snapshot on each edit. All edits funnel
 * through Replace. Members outside the Parser's needs throw NotSupportedException. The buffer's
 * events accept and drop handlers, so subscribing works but no event is ever raised.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;

namespace iBoltParser.Host
{
    /// <summary>
    /// Host text buffer for running the Parser outside the editor. Only the members the Parser
    /// calls work: Properties, CurrentSnapshot, Replace, Delete, Insert and, on the snapshot,
    /// Length and GetText; everything else throws NotSupportedException.
    /// </summary>
    public class TextBufferHost : ITextBuffer
    {
        public TextBufferHost(string text)
        {
            // A null text is stored as an empty snapshot, so Length and GetText never see null.
            CurrentSnapshot = new Snapshot(this, text ?? string.Empty);
        }

        public PropertyCollection Properties { get; } = new PropertyCollection();
        /// <summary>
        /// Replaced, not mutated, on every edit; a snapshot taken earlier keeps its old text.
        /// </summary>
        public ITextSnapshot CurrentSnapshot { get; private set; }

        /// <summary>
        /// Builds the new text from the part before the span, the replacement and the part after
        /// it. For "abcdef", span start 1 length 3 (End 4) and "X", this gives "a" + "X" + "ef" =
        /// "aXef". A span beyond the text makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public ITextSnapshot Replace(Span replaceSpan, string replaceWith)
        {
            string text = CurrentSnapshot.GetText();
            CurrentSnapshot = new Snapshot(this, text.Substring(0, replaceSpan.Start) + replaceWith + text.Substring(replaceSpan.End));
            return CurrentSnapshot;
        }

        public ITextSnapshot Delete(Span deleteSpan)
        {
            // Deleting is replacing the span with nothing: span start 1 length 2 on "abcd" gives
            // "ad".
            return Replace(deleteSpan, string.Empty);
        }

        public ITextSnapshot Insert(int position, string text)
        {
            // Inserting is replacing an empty span at the position: "abc" with "d" at 3 gives
            // "abcd".
            return Replace(new Span(position, 0), text);
        }

        /// <summary>
        /// Everything from here to GetReadOnlyExtents throws, so code that checks read-only regions
        /// or opens an edit fails at once.
        /// </summary>
        public IContentType ContentType { get { throw new NotSupportedException(); } }
        public bool EditInProgress { get { throw new NotSupportedException(); } }
        public bool CheckEditAccess() { throw new NotSupportedException(); }
        public void ChangeContentType(IContentType newContentType, object editTag) { throw new NotSupportedException(); }
        public ITextEdit CreateEdit(EditOptions options, int? reiteratedVersionNumber, object editTag) { throw new NotSupportedException(); }
        public ITextEdit CreateEdit() { throw new NotSupportedException(); }
        public IReadOnlyRegionEdit CreateReadOnlyRegionEdit() { throw new NotSupportedException(); }
        public void TakeThreadOwnership() { throw new NotSupportedException(); }
        public bool IsReadOnly(int position) { throw new NotSupportedException(); }
        public bool IsReadOnly(int position, bool isEdit) { throw new NotSupportedException(); }
        public bool IsReadOnly(Span span) { throw new NotSupportedException(); }
        public bool IsReadOnly(Span span, bool isEdit) { throw new NotSupportedException(); }
        public NormalizedSpanCollection GetReadOnlyExtents(Span span) { throw new NotSupportedException(); }
        /// <summary>
        /// Event accessors discard the handler without storing it, so listeners for changes are
        /// never called.
        /// </summary>
        public event EventHandler<SnapshotSpanEventArgs> ReadOnlyRegionsChanged { add { } remove { } }
        public event EventHandler<TextContentChangedEventArgs> Changed { add { } remove { } }
        public event EventHandler<TextContentChangedEventArgs> ChangedLowPriority { add { } remove { } }
        public event EventHandler<TextContentChangedEventArgs> ChangedHighPriority { add { } remove { } }
        public event EventHandler<TextContentChangingEventArgs> Changing { add { } remove { } }
        public event EventHandler PostChanged { add { } remove { } }
        public event EventHandler<ContentTypeChangedEventArgs> ContentTypeChanged { add { } remove { } }

        /// <summary>
        /// Read-only view of one string, tied back to the buffer that created it.
        /// </summary>
        private class Snapshot : ITextSnapshot
        {
            private readonly string _text;

            public Snapshot(ITextBuffer buffer, string text)
            {
                TextBuffer = buffer;
                _text = text;
            }

            public ITextBuffer TextBuffer { get; private set; }
            public int Length { get { return _text.Length; } }
            /// <summary>
            /// Start and length index straight into the stored string, with the usual Substring
            /// range checks.
            /// </summary>
            public string GetText(Span span) { return _text.Substring(span.Start, span.Length); }
            public string GetText(int startIndex, int length) { return _text.Substring(startIndex, length); }
            public string GetText() { return _text; }

            /// <summary>
            /// Versions, lines, character access and tracking points are not supported; every
            /// member from here throws.
            /// </summary>
            public IContentType ContentType { get { throw new NotSupportedException(); } }
            public ITextVersion Version { get { throw new NotSupportedException(); } }
            public int LineCount { get { throw new NotSupportedException(); } }
            public IEnumerable<ITextSnapshotLine> Lines { get { throw new NotSupportedException(); } }
            public char this[int position] { get { throw new NotSupportedException(); } }
            public char[] ToCharArray(int startIndex, int length) { throw new NotSupportedException(); }
            public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count) { throw new NotSupportedException(); }
            public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode) { throw new NotSupportedException(); }
            public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) { throw new NotSupportedException(); }
            public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode) { throw new NotSupportedException(); }
            public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) { throw new NotSupportedException(); }
            public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode) { throw new NotSupportedException(); }
            public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) { throw new NotSupportedException(); }
            public ITextSnapshotLine GetLineFromLineNumber(int lineNumber) { throw new NotSupportedException(); }
            public ITextSnapshotLine GetLineFromPosition(int position) { throw new NotSupportedException(); }
            public int GetLineNumberFromPosition(int position) { throw new NotSupportedException(); }
            public void Write(System.IO.TextWriter writer, Span span) { throw new NotSupportedException(); }
            public void Write(System.IO.TextWriter writer) { throw new NotSupportedException(); }
        }
    }
}
