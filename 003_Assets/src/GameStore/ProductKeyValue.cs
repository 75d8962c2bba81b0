/*
 * Pairs one ProductType key with its ProductData value.
 */
namespace GameStore {
    public struct ProductKeyValue {
        public ProductType Key;
        public ProductData Value;
    }
}
