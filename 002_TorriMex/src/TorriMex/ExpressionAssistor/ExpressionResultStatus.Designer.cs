namespace TorriMex.ExpressionAssistor {
    internal class ExpressionResultStatus {
        
        public ExpressionResultStatus() {
        }
    }
}
