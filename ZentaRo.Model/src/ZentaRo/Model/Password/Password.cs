namespace ZentaRo.Model.Password
{
    /// <summary>
    /// Both passwords start as empty strings rather than null, so readers can compare or measure
    /// them without a null check.
    /// </summary>
    public   class Password
    {

        /// <summary>
        /// 密码：读频率
        /// </summary>
        public string Pwd_FreqRead = string.Empty;
        /// <summary>
        ///  密码：写频率
        /// </summary>
        public string Pwd_FreqWrite = string.Empty;




    }
}
