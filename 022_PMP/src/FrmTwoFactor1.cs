namespace PMP
{
    /// <summary>
    /// The sign-in form when the server asks for a second factor: the same sign-in, with the
    /// verification code sent along.
    /// </summary>
    public class FrmTwoFactor1 : frmAuthenticator
    {
        public FrmTwoFactor1(int x, int y) : base(x, y)
        {
            code.Visible = codeLabel.Visible = true;
        }
    }
}
