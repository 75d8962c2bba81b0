namespace GameStore {
    /// <summary>
    /// FirstCoinsPack is zero: the first product entry sets no Key and relies on it.
    /// </summary>
    public enum ProductType {
        FirstCoinsPack = 0,
        SecondCoinsPack,
        ThirdCoinsPack,
        FourthCoinsPack,
        FifthCoinsPack,
        SixthCoinsPack,
        SeventhCoinsPack
    }
}
