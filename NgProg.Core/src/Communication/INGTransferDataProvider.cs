namespace NgProg.Core.Communication
{
    /// <summary>
    /// Receives the events of a NGTransferData transfer
    /// </summary>
    public interface INGTransferDataProvider
    {
        void InitTx(InitTxArgs args);

        void TextUpdate(TextArgs args);

        void BlocTxTransfer(BlocTxTransferArgs args);

        void EndTx(InitTxArgs args);

        void ErrorTx(ErrorTxArgs args);
    }
}
