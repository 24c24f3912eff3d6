namespace MagicLanguage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using iBoltParser;

    using Microsoft.VisualStudio.Text;
    using Microsoft.VisualStudio.Text.Classification;
    using Microsoft.VisualStudio.Text.Tagging;
    using Microsoft.VisualStudio.Utilities;

    /// <summary>
    /// The "Magic" content type of expression buffers (ExpressionEditorDialog, ExpressionEditorService).
    /// </summary>
    internal static class MagicContentTypeDefinition
    {
        [Export]
        [Name("Magic")]
        [BaseDefinition("text")]
        internal static ContentTypeDefinition MagicContentType = null;
    }

    /// <summary>
    /// Makes the tagger of a "Magic" buffer that holds its parser (the buffer property of type Parser).
    /// </summary>
    [Export(typeof(ITaggerProvider))]
    [ContentType("Magic")]
    [TagType(typeof(MagicTokenTag))]
    internal sealed class MagicTokenTaggerProvider : ITaggerProvider
    {
        public ITagger<T> CreateTagger<T>(ITextBuffer buffer) where T : ITag
        {
            Parser parser;
            if (!buffer.Properties.TryGetProperty(typeof(Parser), out parser))
                return null;
            return buffer.Properties.GetOrCreateSingletonProperty(() => new MagicTokenTagger(buffer, parser)) as ITagger<T>;
        }
    }

    /// <summary>
    /// Tags of the tokens and errors the parser found on its last parse (Parser.TokensToColor),
    /// moved to the snapshot asked for; after each change of the buffer (which the parser's owner
    /// parses) all tags are given again.
    /// </summary>
    internal sealed class MagicTokenTagger : ITagger<MagicTokenTag>
    {
        private readonly ITextBuffer buffer;
        private readonly Parser parser;

        public MagicTokenTagger(ITextBuffer buffer, Parser parser)
        {
            this.buffer = buffer;
            this.parser = parser;
            this.buffer.PostChanged += OnPostChanged;
        }

        public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

        public IEnumerable<ITagSpan<MagicTokenTag>> GetTags(NormalizedSnapshotSpanCollection spans)
        {
            if (spans.Count == 0)
                yield break;
            ITextSnapshot snapshot = spans[0].Snapshot;
            foreach (MagicTokenSpan token in parser.TokensToColor.ToArray())
            {
                ITagSpan<MagicTokenTag> tagSpan = token.AsTagSpan();
                SnapshotSpan span = tagSpan.Span.TranslateTo(snapshot, SpanTrackingMode.EdgeExclusive);
                if (spans.IntersectsWith(new NormalizedSnapshotSpanCollection(span)))
                    yield return new TagSpan<MagicTokenTag>(span, tagSpan.Tag);
            }
        }

        private void OnPostChanged(object sender, EventArgs e)
        {
            EventHandler<SnapshotSpanEventArgs> handler = TagsChanged;
            if (handler != null)
            {
                ITextSnapshot snapshot = buffer.CurrentSnapshot;
                handler(this, new SnapshotSpanEventArgs(new SnapshotSpan(snapshot, 0, snapshot.Length)));
            }
        }
    }

    /// <summary>
    /// Shows the token tags: each kind as one of the editor's standard classifications, errors as
    /// squiggles carrying the parser's message.
    /// </summary>
    [Export(typeof(ITaggerProvider))]
    [ContentType("Magic")]
    [TagType(typeof(ClassificationTag))]
    [TagType(typeof(ErrorTag))]
    internal sealed class MagicClassifierProvider : ITaggerProvider
    {
        [Import]
        internal IClassificationTypeRegistryService ClassificationTypeRegistry = null;

        [Import]
        internal IBufferTagAggregatorFactoryService TagAggregatorFactory = null;

        public ITagger<T> CreateTagger<T>(ITextBuffer buffer) where T : ITag
        {
            ITagAggregator<MagicTokenTag> tokens = TagAggregatorFactory.CreateTagAggregator<MagicTokenTag>(buffer);
            if (typeof(IErrorTag).IsAssignableFrom(typeof(T)))
                return new MagicClassifier<ErrorTag>(buffer, tokens, tag => tag is MagicErrorTag ? new ErrorTag("syntax error", ((MagicErrorTag)tag).message) : null) as ITagger<T>;
            return new MagicClassifier<ClassificationTag>(buffer, tokens, tag => tag.type == MagicLanguageTokens.Error ? null
                : new ClassificationTag(ClassificationTypeRegistry.GetClassificationType(ClassificationNames[(int)tag.type]))) as ITagger<T>;
        }

        // Standard classification of each MagicLanguageTokens kind, in the enum's order (Error has none).
        private static readonly string[] ClassificationNames = { null, "number", "keyword", "operator", "string", "identifier", "literal", "identifier" };
    }

    /// <summary>
    /// Turns the token tags of a buffer into display tags (null: the token shows nothing of this kind).
    /// </summary>
    internal sealed class MagicClassifier<TTag> : ITagger<TTag> where TTag : ITag
    {
        private readonly ITextBuffer buffer;
        private readonly ITagAggregator<MagicTokenTag> tokens;
        private readonly Func<MagicTokenTag, TTag> toTag;

        public MagicClassifier(ITextBuffer buffer, ITagAggregator<MagicTokenTag> tokens, Func<MagicTokenTag, TTag> toTag)
        {
            this.buffer = buffer;
            this.tokens = tokens;
            this.toTag = toTag;
            tokens.TagsChanged += (sender, e) =>
            {
                EventHandler<SnapshotSpanEventArgs> handler = TagsChanged;
                if (handler != null)
                    foreach (SnapshotSpan span in e.Span.GetSpans(this.buffer))
                        handler(this, new SnapshotSpanEventArgs(span));
            };
        }

        public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

        public IEnumerable<ITagSpan<TTag>> GetTags(NormalizedSnapshotSpanCollection spans)
        {
            foreach (IMappingTagSpan<MagicTokenTag> token in tokens.GetTags(spans))
            {
                TTag tag = toTag(token.Tag);
                if (tag != null)
                    foreach (SnapshotSpan span in token.Span.GetSpans(spans[0].Snapshot))
                        yield return new TagSpan<TTag>(span, tag);
            }
        }
    }
}
